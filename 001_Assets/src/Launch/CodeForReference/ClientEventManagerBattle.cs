/// <summary>
/// Declares the static battle events as delegate fields that start empty. Each field can be queued
/// through ClientEventManagerBase.invoke with arguments that match its delegate's parameters.
/// Several field names differ from their type names, and subscribers must use the field names.
/// Events with no parameters carry no data, so their handlers have to read any state they need from
/// elsewhere.
/// </summary>
public class ClientEventManagerBattle : ClientEventManagerBase {
	public static OnBattleBaseInfo onBattleBaseInfo = delegate {};
	public delegate void OnBattleBaseInfo ();

	public static OnBattleProcessorInfo onBattleProcessorInfo = delegate {};
	public delegate void OnBattleProcessorInfo ();

	public static OnAllPlayersReady onAllPlayersReady = delegate {};
	/// <summary>
	/// cur_unit_idx is a byte, so a boxed int argument is rejected by DynamicInvoke. Values range
	/// from 0 to 255.
	/// </summary>
	public delegate void OnAllPlayersReady ( byte cur_unit_idx );

	public static OnBattleTimeLeft onBattleTimeLeft = delegate {};
	public delegate void OnBattleTimeLeft ();

	public static OnBattleState onBattleState = delegate {};
	public delegate void OnBattleState ();

	public static OnBattleSkillUsed onBattleSkillUsed = delegate {};
	public delegate void OnBattleSkillUsed ();

	public static HitIsMissed hitIsMissed = delegate {};
	public delegate void HitIsMissed ();

	public static UnitKilled unitKilled = delegate {};
	/// <summary>
	/// Handlers get the unit together with a flag; raising it needs both arguments in this order.
	/// </summary>
	public delegate void UnitKilled ( BattleUnit unit, bool has_prize );

	/// <summary>
	/// The field is spelled readrawBattleUnits and its type is RedrawBattleUnits; code must use
	/// this spelling.
	/// </summary>
	public static RedrawBattleUnits readrawBattleUnits = delegate {};
	public delegate void RedrawBattleUnits ();

	/// <summary>
	/// The field is battleScreenModeChanged and its type is BattleModelModeChanged, taking a
	/// BATTLE_SCREEN_MODE.
	/// </summary>
	public static BattleModelModeChanged battleScreenModeChanged = delegate {};
	public delegate void BattleModelModeChanged ( BATTLE_SCREEN_MODE mode );

	public static ViewersCount viewersCount = delegate {};
	public delegate void ViewersCount ( int count );

	public static ShowFightPanel showFightPanel = delegate {};
	public delegate void ShowFightPanel ();

	public static HideFightPanel hideFightPanel = delegate {};
	public delegate void HideFightPanel ();

	public static SelectCurUnit selectCurUnit = delegate {};
	public delegate void SelectCurUnit ( BattleUnit unit );

	public static BattleStarted battleStarted = delegate {};
	public delegate void BattleStarted ();

	public static OnBattleFinished onBattleFinished = delegate {};
	public delegate void OnBattleFinished ();

	public static OnBattleIsTerminated onBattleIsTerminated = delegate {};
	public delegate void OnBattleIsTerminated ();

	public static OnNoConnectedBattleServers onNoConnectedBattleServers = delegate {};
	public delegate void OnNoConnectedBattleServers ();

	public static OnBattleMainResult onBattleMainResult = delegate {};
	public delegate void OnBattleMainResult ();

	public static OnMagicUsed onMagicUsed = delegate {};
	public delegate void OnMagicUsed ();

	public static OnBattleCanAttack onBattleCanAttack = delegate {};
	public delegate void OnBattleCanAttack ();

	public static OnBattleAutobattleFlag onBattleAutobattleFlag = delegate {};
	public delegate void OnBattleAutobattleFlag ();

	public static OnBattlePlayerSurrendered onBattlePlayerSurrendered = delegate {};
	/// <summary>
	/// Carries the surrendering player's BigUid as its single argument.
	/// </summary>
	public delegate void OnBattlePlayerSurrendered ( BigUid uid );

	public static OnBattleStageChanged onBattleStageChanged = delegate {};
	public delegate void OnBattleStageChanged( BattleStageId stage_id );

	public static OnBattleRoundNum onBattleRoundNum = delegate {};
	public delegate void OnBattleRoundNum ( int round_num );

	public static OnBattleAlreadyFinished onBattleAlreadyFinished = delegate {};
	public delegate void OnBattleAlreadyFinished ();

	/// <summary>
	/// Typed with ServerEventManagerBattle's delegate, so its signature is defined there.
	/// </summary>
	public static ServerEventManagerBattle.OnRaidBattleAwards onRaidBattleAwards = delegate {};
}
