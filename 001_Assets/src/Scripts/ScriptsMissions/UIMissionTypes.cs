// Mission map items. Those from Big to IconLabyrinth are loaded from the mission map items bundle
// (LoaderManager.loadMapItemsCallback), by the names of MissionNameAndPathById.getCommonElementAssetNameById.
public enum UIMissionTypes {
        None = 0,
        Big = 1,
        Portal = 2,
        Small = 3,
        Prize = 4,
        PortalInMainMenu = 5,
        Quest = 6,
        BigBoss = 7,
        SmallBoss = 8,
        CrusadeMission = 9,
        IconLabyrinth = 10
}
