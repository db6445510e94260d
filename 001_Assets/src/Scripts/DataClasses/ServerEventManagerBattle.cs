public class ServerEventManagerBattle {
    public delegate void OnBattleBaseInfo();
    public static OnBattleBaseInfo onBattleBaseInfo = delegate { return; };

    public delegate void OnBattleProcessorInfo();
    public static OnBattleProcessorInfo onBattleProcessorInfo = delegate { return; };

    public delegate void OnAllPlayersReady(byte cur_unit_idx);
    public static OnAllPlayersReady onAllPlayersReady = delegate { return; };

    public delegate void OnBattleTimeLeft();
    public static OnBattleTimeLeft onBattleTimeLeft = delegate { return; };

    public delegate void OnBattleState();
    public static OnBattleState onBattleState = delegate { return; };

    public delegate void OnBattleFinished();
    public static OnBattleFinished onBattleFinished = delegate { return; };

    public delegate void OnBattleIsTerminated(int reason);
    public static OnBattleIsTerminated onBattleIsTerminated = delegate { return; };

    public delegate void OnNoConnectedBattleServers();
    public static OnNoConnectedBattleServers onNoConnectedBattleServers = delegate { return; };

    public delegate void OnBattleMainResult();
    public static OnBattleMainResult onBattleMainResult = delegate { return; };

    public delegate void OnBattleAutobattleMode();
    public static OnBattleAutobattleMode onBattleAutobattleMode = delegate { return; };

    public delegate void OnBattleMagicUsed();
    public static OnBattleMagicUsed onBattleMagicUsed = delegate { return; };

    public delegate void OnBattlePlayerSurrendered(BigUid uid);
    public static OnBattlePlayerSurrendered onBattlePlayerSurrendered = delegate { return; };

    public delegate void OnBattleStageChanged(BattleStageId stage_id);
    public static OnBattleStageChanged onBattleStageChanged = delegate { return; };

    public delegate void OnBattleRoundNum(int round_num);
    public static OnBattleRoundNum onBattleRoundNum = delegate { return; };

    public delegate void OnBattleAlreadyFinished();
    public static OnBattleAlreadyFinished onBattleAlreadyFinished = delegate { return; };

    public delegate void OnRaidBattleAwards();
    public static OnRaidBattleAwards onRaidBattleAwards = delegate { return; };

    public delegate void OnErrorMsg(string msg);
    public static OnErrorMsg onErrorMsg = delegate { return; };
}
