/// <summary>
/// Declares the static award events as delegate fields that start empty, so they can be raised or
/// queued even when no handler has been added.
/// </summary>
public class ClientEventManagerAwards : ClientEventManagerBase {
	public static OnTaskInfo onTaskInfo = delegate {};
	public delegate void OnTaskInfo ( AwardId award_id, int cur_value );

	public static OnTaskDone onTaskDone = delegate {};
	public delegate void OnTaskDone ( AwardId award_id, byte new_award_level );

	public static OnAwardsGot onAwardsGot = delegate {};
	/// <summary>
	/// Queued calls need three arguments in this order: AwardId, byte, int. A boxed int passed for
	/// the byte makes DynamicInvoke throw ArgumentException.
	/// </summary>
	public delegate void OnAwardsGot ( AwardId award_id, byte award_level, int unit_which_getting );

	public static OnUserAwards onUserAwards = delegate {};
	public delegate void OnUserAwards ();

	public static OnPrizeCalendarAwardGot onPrizeCalendarAwardGot = delegate {};
	public delegate void OnPrizeCalendarAwardGot ( byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus );
	
	/// <summary>
	/// The type comes from ServerEventManagerAwards, so this event's parameters follow that
	/// declaration.
	/// </summary>
	public static ServerEventManagerAwards.OnPrizeCalendarUpdated onPrizeCalendarUpdated = delegate {};

}
