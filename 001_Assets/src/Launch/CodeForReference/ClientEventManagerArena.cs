/// <summary>
/// Declares the static arena events, each one a public field paired with its delegate type. Every
/// field starts as an empty anonymous method, so calling it, or queuing it through
/// ClientEventManagerBase.invoke, works even when no handler has been added. Handlers attach with
/// += and detach with -=. None of these delegates return a value.
/// </summary>
public class ClientEventManagerArena : ClientEventManagerBase {
	public static OnArenaOfflineVariants onArenaOfflineVariants = delegate {};
	public delegate void OnArenaOfflineVariants ();

	public static OnArenaOfflineNoVariantsFound onArenaOfflineNoVariantsFound = delegate {};
	public delegate void OnArenaOfflineNoVariantsFound ();

	public static OnArenaOfflineYouWinFast onArenaOfflineYouWinFast = delegate {};
	public delegate void OnArenaOfflineYouWinFast ();

	public static OnArenaOfflineMyBrigade onArenaOfflineMyBrigade = delegate {};
	public delegate void OnArenaOfflineMyBrigade ();

	public static OnArenaOfflineFreeInfo onArenaOfflineFreeInfo = delegate {};
	public delegate void OnArenaOfflineFreeInfo ();

	public static OnArenaOfflineReflectedAttacks onArenaOfflineReflectedAttacks = delegate {};
	public delegate void OnArenaOfflineReflectedAttacks ();

	public static OnArenaOfflineWonYouCount onArenaOfflineWonYouCount = delegate {};
	public delegate void OnArenaOfflineWonYouCount ();

	public static OnViewerPlaceInTop onViewerPlaceInTop = delegate {};
	public delegate void OnViewerPlaceInTop ();

	public static OnArena1x1_NoBattle onArena1x1_NoBattle = delegate {};
	public delegate void OnArena1x1_NoBattle ();

	public static OnArena1x1_Counts onArena1x1_Counts = delegate {};
	public delegate void OnArena1x1_Counts ();

	public static OnArena1x1_AreYouReady onArena1x1_AreYouReady = delegate {};
	public delegate void OnArena1x1_AreYouReady ();

	public static OnArena1x1_StatusChanged onArena1x1_StatusChanged = delegate {};
	/// <summary>
	/// Handlers take one BattleArena1x1WagerType. Queuing this event through invoke needs exactly
	/// one argument of that type, or DynamicInvoke throws when Update runs it.
	/// </summary>
	public delegate void OnArena1x1_StatusChanged ( BattleArena1x1WagerType type );

	public static OnArena1x1_BattleFound onArena1x1_BattleFound = delegate {};
	public delegate void OnArena1x1_BattleFound ();

	/// <summary>
	/// The field is named onArena1x1_AllWeights but its type is OnArena1x1_AllLevels, so
	/// subscribers must use the field name.
	/// </summary>
	public static OnArena1x1_AllLevels onArena1x1_AllWeights = delegate {};
	public delegate void OnArena1x1_AllLevels ( InSearchInfo levels );
}
