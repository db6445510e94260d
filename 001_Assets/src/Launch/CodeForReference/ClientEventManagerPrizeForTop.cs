public class ClientEventManagerPrizeForTop : ClientEventManagerBase {
	public static OnPrizeForTopAllPrizeInfo onPrizeForTopAllPrizeInfo = delegate {};
	public delegate void OnPrizeForTopAllPrizeInfo ();

	public static OnPrizeForTopNewPrize onPrizeForTopNewPrize = delegate {};
	public delegate void OnPrizeForTopNewPrize ( OnePrizeForTop one_prize_for_top );

	public static OnPrizeForTopPrizeGot onPrizeForTopPrizeGot = delegate {};
	public delegate void OnPrizeForTopPrizeGot ();
}
