/// <summary>
/// Declares the static barracks events as delegate fields that start empty.
/// </summary>
public class ClientEventManagerBarracks : ClientEventManagerBase {
	public static OnUnitBought onUnitBought = delegate {};
	public delegate void OnUnitBought ( int unit_user_id );

	public static OnSkillPointsInfo onSkillPointsInfo = delegate {};
	public delegate void OnSkillPointsInfo ();

	/// <summary>
	/// The field name tooManyUnitsOfTheSameType differs from its type TooMuchUnitsOfTheSameType.
	/// </summary>
	public static TooMuchUnitsOfTheSameType tooManyUnitsOfTheSameType = delegate {};
	public delegate void TooMuchUnitsOfTheSameType ();
}
