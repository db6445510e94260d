/*
 * Hosts the three chest panels (gold, crystal, gem) and exposes their buy buttons. On close it
 * turns main-menu captions back on, shows the chest-prize static again and has the main-menu prize
 * building recheck free chests.
 */
using UnityEngine;

public class DlgChestPrize : DlgBase
{
    private ChestGoldUI chest_gold;
    private ChestCrystalUI chest_crystal;
    private ChestGemUI chest_gems;

    #region BUTTON

    public ButtonScript btnGoldChest
    {
        get { return chest_gold.btnBuy; }
    }
    public ButtonScript btnCrystalChest
    {
        get { return chest_crystal.btnBuy; }
    }

    public ButtonScript btnGemsChest
    {
        get { return chest_gems.btnBuy; }
    }

    #endregion BUTTON

    protected override void Awake()
    {
        // Assigned before base.Awake runs. GetComponentInChildren skips inactive objects, so a
        // panel that is inactive at this point leaves its field null.
        chest_gold = GetComponentInChildren<ChestGoldUI>();
        chest_crystal = GetComponentInChildren<ChestCrystalUI>();
        chest_gems = GetComponentInChildren<ChestGemUI>();

        base.Awake();
    }

    protected override void onChangeLanguage() 
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_TITLE);
    }

    public override void closeDlg()
    {
        base.closeDlg();
        
        SkyViewEventManager.onMainMenuCaptionsEnable(true);

        Managers.chestPrizeStatic().showDuringViewMainScene();

        Clicked3DItemBase bbs = Managers.mainMenuSceneryUI().getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings.MainMenu_Prize);

        // The item is cast with "as", so the prize building entry must be a MainMenuPrize for the
        // call below to succeed.
        MainMenuPrize mmp = bbs as MainMenuPrize;

        mmp.checkFreeChests(false);
    }
}
