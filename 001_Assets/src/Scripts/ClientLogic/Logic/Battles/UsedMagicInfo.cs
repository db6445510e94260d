/// <summary>
/// Target, skill id and item flag of the last magic use, filled by BattleProcessor.parseMagicUsed.
/// </summary>
public class UsedMagicInfo
{
	public byte							target_unit_idx;
    public SkillItemId					skill_item_id;
    public bool							is_magic_item;
}
