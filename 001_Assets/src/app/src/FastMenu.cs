/*
 * Fast menu panel of shortcut buttons. It labels each ButtonScenePassingUI on every language
 * change and shows a sign on the brigade, tasks and quests buttons when something is ready. Each
 * handler closes open dialogs and toggles the menu through the parent FastMenuBtnScr, then opens
 * its dialog or scene.
 */
using UnityEngine;

public class FastMenu : MonoBehaviour {
  public ButtonScenePassingUI brigade_pass_btn;
  public ButtonScenePassingUI runes_pass_btn;
  public ButtonScenePassingUI tasks_pass_btn;
  public ButtonScenePassingUI quests_pass_btn;
  public ButtonScenePassingUI settings_pass_btn;
  public ButtonScenePassingUI help_pass_btn;
  FastMenuBtnScr fast_menu_btn_scr;

  void Awake() {
    // onDown needs this parent, so the menu must sit under a FastMenuBtnScr.
    fast_menu_btn_scr = GetComponentInParent<FastMenuBtnScr>();
    SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    onChangeLanguage();
  }

  void onChangeLanguage() {
    brigade_pass_btn.initBtn(BaseS.BRIGADE_PASS, IconBtnsName.HELMET);
    runes_pass_btn.initBtn(BaseS.CHEST_RUNES, IconBtnsName.COFFER);
    tasks_pass_btn.initBtn(BaseS.TASKS, IconBtnsName.LEAF2);
    quests_pass_btn.initBtn(BaseS.QUESTS, IconBtnsName.FLAG);
    settings_pass_btn.initBtn(BaseS.SETTINGS, IconBtnsName.MECHANIZM);
    help_pass_btn.initBtn(DialogsS.DLG_HELP_MAIN_TITLE, IconBtnsName.HELP);
  }

  void OnEnable() {
    refreshIconsSign();
  }

  private void refreshIconsSign() {
    // A LocalSave.brigade_icon_sign of 1 checks all units; any other value checks only brigade
    // units.
    brigade_pass_btn.initSign(LocalSave.brigade_icon_sign == 1 ? UnitsModel.canImproveUnitsByRunesOrSouls() : UnitsModel.canImproveBrigadeUnitsByRunesOrSouls());
    tasks_pass_btn.initSign(GlobalCache.p_viewer.awards_info.hasDoneSimpleTasks());

    bool is_daily = GlobalCache.p_viewer.awards_info.hasDoneDailyTasks();
    bool is_weekly = GlobalCache.p_viewer.awards_info.hasDoneWeeklyTasks();
    // The quests sign shows if either daily or weekly tasks are done.
    quests_pass_btn.initSign(is_daily || is_weekly);
  }

  public void onBrigade() {
    // The brigade route skips the custom close position and marks the brigade panel as opened from
    // a mission.
    onDown(false);
    Managers.brigadePanel().setFromMission();
    Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, Managers.scnManager().view_location);
  }

  public void onChestRunes() {
    onDown();
    Managers.dlgManager().addDlgRunesChest(DlgTrophies.TrophiesTab.TT_RUNES);
  }

  public void onTasks() {
    onDown();
    Managers.dlgManager().addDlgTasks();
  }

  public void onTasksQuest() {
    onDown();
    Managers.dlgManager().addDlgTasksQuest(0);
  }

  public void onSetting() {
    onDown();
    Managers.dlgManager().AddDlgSetting(0);
  }

  public void onHelp() {
    onDown();
    Managers.dlgManager().addDlgHelpChapters();
  }

  /// <summary>
  /// Closes all dialogs first, then flips the menu state. With use_pos_close it sets the next
  /// dialog's close position to the button's touch point; callers invoke it before adding that
  /// dialog.
  /// </summary>
  void onDown(bool use_pos_close = true) {
    Managers.dlgManager().CloseAllDlg();
    fast_menu_btn_scr.onDownFastBtn();
    if (use_pos_close) {
      Managers.dlgManager().setCustomPosCloseDlg(fast_menu_btn_scr.getUIItemTouchPos());
    }
  }

  /// <summary>
  /// Refreshes only the brigade sign, with the same rule as refreshIconsSign.
  /// </summary>
  private void onChangeSkillPointsFromZero() {
    brigade_pass_btn.initSign(LocalSave.brigade_icon_sign == 1 ? UnitsModel.canImproveUnitsByRunesOrSouls() : UnitsModel.canImproveBrigadeUnitsByRunesOrSouls());
  }
}
