/// <summary>
/// Declares boss events as static delegate fields that start empty. Unlike most of these classes it
/// does not derive from ClientEventManagerBase, though its fields can still be queued through that
/// class's static invoke.
/// </summary>
public class ClientEventManagerBosses {
	public static OnBossesWonCount onBossesWonCount = delegate {};
	/// <summary>
	/// Needs a byte and then an int, in that order.
	/// </summary>
	public delegate void OnBossesWonCount ( byte bosses_won_count, int time_from_prize_got );

	public static OnBossesTimeLimit onBossesTimeLimit = delegate {};
	public delegate void OnBossesTimeLimit ( int time_from_prize_got );

	public static OnBossesPrizeLimit onBossesPrizeLimit = delegate {};
	public delegate void OnBossesPrizeLimit ( int total_bosses_prize_today );

	public static OnBossesPrize onBossesPrize = delegate {};
	public delegate void OnBossesPrize ( int crystals, int gold );

	public static OnBossesInfo onBossesInfo = delegate {};
	public delegate void OnBossesInfo ();

	public static OnBossesPrizeRequest onBossesPrizeRequest = delegate {};
	public delegate void OnBossesPrizeRequest ( byte bosses_won_count );

}
