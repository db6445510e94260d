/// <summary>
/// Declares daily quest events as static delegate fields that start empty, without deriving from
/// ClientEventManagerBase.
/// </summary>
public class ClientEventManagerDailyQuest {
	public static OnDailyQuestAllInfo onDailyQuestAllInfo = delegate {};
	public delegate void OnDailyQuestAllInfo ();

	/// <summary>
	/// The field name onDailyQuestOneInfo differs from its type OnOneDailyQuest.
	/// </summary>
	public static OnOneDailyQuest onDailyQuestOneInfo = delegate {};
	/// <summary>
	/// The count is a short, so queued arguments must be boxed shorts.
	/// </summary>
	public delegate void OnOneDailyQuest ( DailyQuestInfo.DailyQuestId daily_quest_id, short cnt );


	public static OnDailyQuestHasEnoughProgressPoints onDailyQuestHasEnoughProgressPoints = delegate {};
	public delegate void OnDailyQuestHasEnoughProgressPoints ();

	public static OnDailyQuestAwardsGot onDailyQuestAwardsGot = delegate {};
	public delegate void OnDailyQuestAwardsGot ();

}
