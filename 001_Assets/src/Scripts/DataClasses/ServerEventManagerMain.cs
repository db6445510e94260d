using System.Collections.Generic;

public class ServerEventManagerMain {
    public delegate void OnPrimaryViewerInfo();
    public static OnPrimaryViewerInfo onPrimaryViewerInfo = delegate { return; };

    public delegate void OnPersonMarketIdentity();
    public static OnPersonMarketIdentity onPersonMarketIdentity = delegate { return; };

    public delegate void OnEnableGui();
    public static OnEnableGui onEnableGui = delegate { return; };

    public delegate void OnBadHandshake();
    public static OnBadHandshake onBadHandshake = delegate { return; };

    public delegate void OnViewerMoney();
    public static OnViewerMoney onViewerMoney = delegate { return; };

    public delegate void OnViewerStones();
    public static OnViewerStones onViewerStones = delegate { return; };

    public delegate void OnVip();
    public static OnVip onVip = delegate { return; };

    public delegate void OnViewerLevel();
    public static OnViewerLevel onViewerLevel = delegate { return; };

    public delegate void OnViewerRate();
    public static OnViewerRate onViewerRate = delegate { return; };

    public delegate void OnRateRankChanged(RankForRate old_rank, sbyte old_rank_lvl);
    public static OnRateRankChanged onRateRankChanged = delegate { return; };

    public delegate void OnNewLevel(short gold_bonus, short crystal_bonus);
    public static OnNewLevel onNewLevel = delegate { return; };

    public delegate void OnTutorialTask(TutorialTask tutorial_task);
    public static OnTutorialTask onTutorialTask = delegate { return; };

    public delegate void OnChestPrizeInfo();
    public static OnChestPrizeInfo onChestPrizeInfo = delegate { return; };

    public delegate void OnChestPrizes(List<TaskAwardBase> chest_prizes, ChestGeneralType type);
    public static OnChestPrizes onChestPrizes = delegate { return; };

    public delegate void OnCrystalChestsBoughtToday(byte crystal_chests_bought_today);
    public static OnCrystalChestsBoughtToday onCrystalChestsBoughtToday = delegate { return; };

    public delegate void OnGemChestsBoughtToday(byte gem_chests_bought_today);
    public static OnGemChestsBoughtToday onGemChestsBoughtToday = delegate { return; };

    public delegate void OnAlchemiesToday(byte alchemies_today);
    public static OnAlchemiesToday onAlchemiesToday = delegate { return; };

    public delegate void OnPersonNotFound(BigUid big_uid);
    public static OnPersonNotFound onPersonNotFound = delegate { return; };

    public delegate void OnAnotherPersonInfo(HumanPerson another_person);
    public static OnAnotherPersonInfo onAnotherPersonInfo = delegate { return; };

    public delegate void OnReconnectRequired();
    public static OnReconnectRequired onReconnectRequired = delegate { return; };

    public delegate void OnPlayerName(string player_name, ushort name_change_count);
    public static OnPlayerName onPlayerName = delegate { return; };

    public delegate void OnPersonTicketsInfo();
    public static OnPersonTicketsInfo onPersonTicketsInfo = delegate { return; };
}
