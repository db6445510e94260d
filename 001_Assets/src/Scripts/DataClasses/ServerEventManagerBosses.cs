public class ServerEventManagerBosses {
    public delegate void OnBossesWonCount(byte bosses_won_count, int time_from_prize_got);
    public static OnBossesWonCount onBossesWonCount = delegate { return; };

    public delegate void OnBossesTimeLimit(int time_from_prize_got);
    public static OnBossesTimeLimit onBossesTimeLimit = delegate { return; };

    public delegate void OnBossesPrizeLimit(int total_bosses_prize_today);
    public static OnBossesPrizeLimit onBossesPrizeLimit = delegate { return; };

    public delegate void OnBossesPrize(int crystals, int gold);
    public static OnBossesPrize onBossesPrize = delegate { return; };

    public delegate void OnBossesInfo();
    public static OnBossesInfo onBossesInfo = delegate { return; };
}
