public class ServerEventManagerArena {
    public delegate void OnArenaOfflineVariants();
    public static OnArenaOfflineVariants onArenaOfflineVariants = delegate { return; };

    public delegate void OnArenaOfflineNoVariantsFound();
    public static OnArenaOfflineNoVariantsFound onArenaOfflineNoVariantsFound = delegate { return; };

    public delegate void OnArenaOfflineYouWinFast();
    public static OnArenaOfflineYouWinFast onArenaOfflineYouWinFast = delegate { return; };

    public delegate void OnArenaOfflineMyBrigade();
    public static OnArenaOfflineMyBrigade onArenaOfflineMyBrigade = delegate { return; };

    public delegate void OnArenaOfflineFreeInfo();
    public static OnArenaOfflineFreeInfo onArenaOfflineFreeInfo = delegate { return; };

    public delegate void OnArenaOfflineReflectedAttacks();
    public static OnArenaOfflineReflectedAttacks onArenaOfflineReflectedAttacks = delegate { return; };

    public delegate void OnArenaOfflineWonYouCount();
    public static OnArenaOfflineWonYouCount onArenaOfflineWonYouCount = delegate { return; };

    public delegate void OnViewerPlaceInTop();
    public static OnViewerPlaceInTop onViewerPlaceInTop = delegate { return; };

    public delegate void ArenaOfflinePaidBattlesPerDay(short paid_battles_per_day);
    public static ArenaOfflinePaidBattlesPerDay arenaOfflinePaidBattlesPerDay = delegate { return; };

    public delegate void OnArena1x1_NoBattle();
    public static OnArena1x1_NoBattle onArena1x1_NoBattle = delegate { return; };

    public delegate void OnArena1x1_Counts();
    public static OnArena1x1_Counts onArena1x1_Counts = delegate { return; };

    public delegate void OnArena1x1_AreYouReady();
    public static OnArena1x1_AreYouReady onArena1x1_AreYouReady = delegate { return; };

    public delegate void OnArena1x1_StatusChanged(BattleArena1x1WagerType type);
    public static OnArena1x1_StatusChanged onArena1x1_StatusChanged = delegate { return; };

    public delegate void OnArena1x1_BattleFound();
    public static OnArena1x1_BattleFound onArena1x1_BattleFound = delegate { return; };

    public delegate void OnArena1x1_AllLevels(InSearchInfo levels);
    public static OnArena1x1_AllLevels onArena1x1_AllWeights = delegate { return; };
}
