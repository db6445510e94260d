using UnityEngine;

public static class SkyViewEventManager
{
    public delegate void OnGameWasInitFromStarter();
    public static OnGameWasInitFromStarter onGameWasInitFromStarter = delegate { };

    public delegate void OnStartLoadingComplete();
    public static OnStartLoadingComplete onStartLoadingComplete = delegate { };

    public delegate void AssetBundleVersionsLoaded();
    public static AssetBundleVersionsLoaded assetBundleVersionsLoaded = delegate { };

    public delegate void OnLoadQueueIsEmpty();
    public static OnLoadQueueIsEmpty onLoadQueueIsEmpty = delegate { };

    public delegate void OnMainMenuLoadFinished();
    public static OnMainMenuLoadFinished onMainMenuLoadFinished = delegate { };

    public delegate void OnChangeLanguage();
    public static OnChangeLanguage onChangeLanguage = delegate { };

    public delegate void ViewSceneSet(SceneLocationId prev_location, SceneLocationId new_location);
    public static ViewSceneSet viewSceneSet = delegate { };

    public delegate void OnMissionMapLoad(byte map_id);
    public static OnMissionMapLoad onMissionMapLoad = delegate { };

    public delegate void OnCrusadeMapLoad();
    public static OnCrusadeMapLoad onCrusadeMapLoad = delegate { };

    public delegate void OnBossMapLoad();
    public static OnBossMapLoad onBossMapLoad = delegate { };

    public delegate void BattleLocationLoaded(BattleLocationId battle_location_id);
    public static BattleLocationLoaded battleLocationLoaded = delegate { };

    public delegate void OnAddDlg();
    public static OnAddDlg onAddDlg = delegate { };

    public delegate void CloseDlg(DlgBase dlg_base);
    public static CloseDlg closeDlg = delegate { };

    public delegate void OnDlgReopened(GameObject dlg);
    public static OnDlgReopened onDlgReopened = delegate { };

    public delegate void AllDlgsClosed();
    public static AllDlgsClosed allDlgsClosed = delegate { };

    public delegate void AllDlgsHide();
    public static AllDlgsHide allDlgsHide = delegate { };

    public delegate void OnMainMenuCaptionsEnable(bool enable);
    public static OnMainMenuCaptionsEnable onMainMenuCaptionsEnable = delegate { };

    public delegate void OnSetCameraPosition(Vector3 pos, float time);
    public static OnSetCameraPosition onSetCameraPosition = delegate { };

    public delegate void OnTweenCameraToMissions(byte missions_id, float time);
    public static OnTweenCameraToMissions onTweenCameraToMissions = delegate { };

    public delegate void SetBlockTapCamera(bool blocked);
    public static SetBlockTapCamera setBlockTapCamera = delegate { };

    public delegate void SetBlockTapUnit(bool blocked);
    public static SetBlockTapUnit setBlockTapUnit = delegate { };

    public delegate void OnClickForBattleUnit();
    public static OnClickForBattleUnit onClickForBattleUnit = delegate { };

    public delegate void OnShowBattleBufParams(bool show);
    public static OnShowBattleBufParams onShowBattleBufParams = delegate { };

    public delegate void OnCharEditInit();
    public static OnCharEditInit onCharEditInit = delegate { };

    public delegate void OnRefreshUnit3d();
    public static OnRefreshUnit3d onRefreshUnit3d = delegate { };

    public delegate void OnRefreshUnitRune();
    public static OnRefreshUnitRune onRefreshUnitRune = delegate { };

    public delegate void OnRefreshChest();
    public static OnRefreshChest onRefreshChest = delegate { };

    public delegate void OnRefreshChestRune();
    public static OnRefreshChestRune onRefreshChestRune = delegate { };

    public delegate void OnChangeSkillPointsFromZero();
    public static OnChangeSkillPointsFromZero onChangeSkillPointsFromZero = delegate { };

    public delegate void OnChangeStoneDoneCountFromZero();
    public static OnChangeStoneDoneCountFromZero onChangeStoneDoneCountFromZero = delegate { };

    public delegate void OnEnouphUnitEnergyForBattle();
    public static OnEnouphUnitEnergyForBattle onEnouphUnitEnergyForBattle = delegate { };
}
