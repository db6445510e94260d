/*
 * Assigns tk2d sprites by building a sprite name from an id or name and calling SetSprite on one
 * of five collections held in public fields. Most setters check SetSprite's result and, when it
 * reports failure, set a fixed fallback sprite. setSpriteInvictusArmor looks up the name in the
 * thing collection but takes its fallback from the rune collection. Start runs InitDictionary on
 * four of the collections.
 */
using UnityEngine;

public class SpriteHelper : MonoBehaviour
{
    public tk2dSpriteCollectionData coll_data_main_lit;
    public tk2dSpriteCollectionData coll_data_thing;
    public tk2dSpriteCollectionData coll_data_ava;
    public tk2dSpriteCollectionData coll_data_rune;
    public tk2dSpriteCollectionData coll_data_skill;

    public void Start()
    {
        // The main_lit collection is not passed to InitDictionary here.
        coll_data_skill.inst.InitDictionary();
        coll_data_thing.inst.InitDictionary();
        coll_data_rune.inst.InitDictionary();
        coll_data_ava.inst.InitDictionary();
    }

    public void setSpriteMainLit(tk2dBaseSprite base_spr, string spr_name)
    {
        // This setter and setSpriteRuneLit ignore SetSprite's result and have no fallback name.
        base_spr.SetSprite(coll_data_main_lit, spr_name);
    }

    public void setSpriteRuneLit(tk2dBaseSprite base_spr, string spr_name)
    {
        base_spr.SetSprite(coll_data_rune, spr_name);
    }

    public void setSpriteThing(tk2dBaseSprite base_spr, ShopItemId shop_item_id)
    {
        // The 0000 format pads to four digits, so item 7 becomes "0007"; a negative value keeps
        // its sign, so -7 becomes "-0007".
        string spr_name = string.Format("{0:0000}", (short)shop_item_id);

        if (!base_spr.SetSprite(coll_data_thing, spr_name))
            base_spr.SetSprite(coll_data_thing, "0001");
    }

    public void setSpriteIconById(tk2dBaseSprite icon_spr, IconBtnsName icon_id)
    {
        // No padding is applied: icon value 12 gives "Ic_12", and there is no fallback if that
        // name is missing.
        string spr_name = string.Format("Ic_{0}", ((int)icon_id).ToString());
        icon_spr.SetSprite(coll_data_main_lit, spr_name);
    }

    public void setSpriteAvaFromBIId(tk2dBaseSprite base_spr, BarrackItemId barrack_item_id)
    {
        // Barrack id 42 produces "Av_42"; setSpriteAva falls back to "Av_0".
        string spr_name = ((short)barrack_item_id).ToString();
        setSpriteAva(base_spr, string.Format("Av_{0}", spr_name));
    }

    void setSpriteAva(tk2dBaseSprite base_spr, string spr_name)
    {
        if (!base_spr.SetSprite(coll_data_ava, spr_name))
            base_spr.SetSprite(coll_data_ava, "Av_0");
    }

    public void setSpriteStoneFromId(tk2dBaseSprite base_spr, short gemstone_id)
    {
        if (!base_spr.SetSprite(coll_data_main_lit, "Gemstone_" + gemstone_id.ToString()))
            base_spr.SetSprite(coll_data_main_lit, "Pixel");
    }

    public void setSpriteThingFromId(tk2dBaseSprite base_spr, short id)
    {
        // The id is not padded, so 5 gives "Thing_5".
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("Thing_{0}", id)))
            base_spr.SetSprite(coll_data_main_lit, "Thing_1001");
    }

    public void setSpriteSkillFromId(tk2dBaseSprite base_spr, SkillItemId id)
    {
        // Pads to three digits, so 8 gives "s008", which is also the fallback name.
        if (!base_spr.SetSprite(coll_data_skill, "s" + string.Format("{0:000}", (short)id)))
            base_spr.SetSprite(coll_data_skill, "s008");
    }

    public void setSpriteSkillCooldown(tk2dBaseSprite base_spr, byte cur_cooldown)
    {
        // A byte is never negative, so this only maps 0 to 1 and shows "Sultor_1" for a zero
        // cooldown.
        if (cur_cooldown <= 0)
            cur_cooldown = 1;

        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("Sultor_{0}", cur_cooldown)))
            base_spr.SetSprite(coll_data_main_lit, "Cooldown_before");
    }

    public void setSpriteInvictusArmor(tk2dBaseSprite base_spr, string name)
    {
        if (!base_spr.SetSprite(coll_data_thing, string.Format("{0}", name)))
            base_spr.SetSprite(coll_data_rune, "Invictus006");
    }

    public void setSpriteRune(tk2dBaseSprite base_spr, int rune_id)
    {
        if (!base_spr.SetSprite(coll_data_rune, string.Format("rune_{0}", rune_id)))
            base_spr.SetSprite(coll_data_rune, "rune_901");
    }

    public void setSpriteRuneStat(tk2dBaseSprite base_spr, int stat_id)
    {
        if (!base_spr.SetSprite(coll_data_rune, string.Format("rune_stat_{0}", stat_id)))
            base_spr.SetSprite(coll_data_rune, "rune_stat_1");
    }

    public void setSpriteKey(tk2dBaseSprite base_spr, int key_id)
    {
        if (!base_spr.SetSprite(coll_data_rune, string.Format("key_{0}", key_id)))
            base_spr.SetSprite(coll_data_rune, "key_2001");
    }

    public void setSpriteAward(tk2dBaseSprite base_spr, AwardId award_id)
    {
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("award_{0}", (byte)award_id)))
            base_spr.SetSprite(coll_data_main_lit, "award_0");
    }

    public void setSpriteCharacterClassId(tk2dBaseSprite base_spr, CharacterClassId cc_id)
    {
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("shop_item_class_{0}", (byte)cc_id)))
            base_spr.SetSprite(coll_data_main_lit, "shop_item_class_0");
    }

    public void setSpriteTicketId(tk2dBaseSprite base_spr, TicketId ti)
    {
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("ticket_{0}", (byte)ti)))
            base_spr.SetSprite(coll_data_main_lit, "ticket_0");
    }

    public void setSpriteRankIcon(tk2dBaseSprite base_spr, RankForRate rank)
    {
        // A literal 0 precedes the rank number: rank 3 gives "RankMini03", and a two-digit rank
        // would produce a name like "RankMini010".
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("RankMini0{0}", (byte)rank)))
            base_spr.SetSprite(coll_data_main_lit, "RankMini01");
    }

    public void setSpriteRankIconBig(tk2dBaseSprite base_spr, RankForRate rank)
    {
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("Rank0{0}", (byte)rank)))
            base_spr.SetSprite(coll_data_main_lit, "Rank01");
    }

    public void setSpriteRankLevel(tk2dBaseSprite base_spr, sbyte rank_lvl)
    {
        // Uses the same literal 0 prefix; a negative level keeps its sign, so -1 gives
        // "RankGrade0-1".
        if (!base_spr.SetSprite(coll_data_main_lit, string.Format("RankGrade0{0}", rank_lvl)))
            base_spr.SetSprite(coll_data_main_lit, "RankGrade01");
    }
}
