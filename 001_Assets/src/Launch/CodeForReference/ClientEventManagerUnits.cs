public class ClientEventManagerUnits : ClientEventManagerBase {
	public static OnViewerUnits onViewerUnits = delegate {};
	public delegate void OnViewerUnits ();

	public static OnUnitLevel onUnitLevel = delegate {};
	public delegate void OnUnitLevel ( int unit_user_id );

	public static OnUnitColorLevel onUnitColorLevel = delegate {};
	public delegate void OnUnitColorLevel ( int unit_user_id );

	public static OnColorLevelWasUp onColorLevelWasUp = delegate {};
	public delegate void OnColorLevelWasUp ( int unit_user_id );

	public static OnUnitEnergy onUnitEnergy = delegate {};
	public delegate void OnUnitEnergy ( int unit_user_id );

	public static OnRuneIsInserted onRuneIsInserted = delegate {};
	public delegate void OnRuneIsInserted ( int unit_user_id, byte runeset_idx );

	public static OnUnitAsPresent onUnitAsPresent = delegate {};
	public delegate void OnUnitAsPresent ( int unit_user_id );

	public static OnUnitItems onUnitItems = delegate {};
	public delegate void OnUnitItems ( int unit_user_id );

	public static OnUnitStats onUnitStats = delegate {};
	public delegate void OnUnitStats ( int unit_user_id );

	public static UnitMoved unitMoved = delegate {};
	public delegate void UnitMoved ( UnitHero unit );

	public static OnSkillLevelUp onSkillLevelUp = delegate {};
	public delegate void OnSkillLevelUp ();

	public static OnSkillPointsChanged onSkillPointsChanged = delegate {};
	public delegate void OnSkillPointsChanged ();

	public static OnEnergyPurchasesPerDay onEnergyPurchasesPerDay = delegate {};
	public delegate void OnEnergyPurchasesPerDay ( short energy_purchases_per_day );

	public static OnSkillPointsPurchasesPerDay onSkillPointsPurchasesPerDay = delegate {};
	public delegate void OnSkillPointsPurchasesPerDay ( short skill_points_purchases_per_day );
}
