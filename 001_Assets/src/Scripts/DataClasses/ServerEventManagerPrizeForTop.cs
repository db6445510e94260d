public class ServerEventManagerPrizeForTop {
    public delegate void OnPrizeForTopAllPrizeInfo();
    public static OnPrizeForTopAllPrizeInfo onPrizeForTopAllPrizeInfo = delegate { return; };

    public delegate void OnPrizeForTopNewPrize(OnePrizeForTop one_prize_for_top);
    public static OnPrizeForTopNewPrize onPrizeForTopNewPrize = delegate { return; };
}
