/*
 * Drives two status text lines on the battle panel and a temporary stage splash. The main line
 * shows autobattle on or off, or whose turn it is, typed out letter by letter and then pulsed in
 * scale. The sub line shows either the round counter or the selected skill name in a team colour.
 * Both states are kept as enum values so onChangeLanguage can redraw them in the new language, and
 * OnDisable resets them. showSplash hides both lines, fades the splash in, and after timed waits
 * fades it out and restores the lines.
 */
using UnityEngine;

public class BattlePanelUIState : MonoBehaviour {
    /// <summary>
    /// One enum serves both lines: battle_state_main takes values 0 to 4 and battle_state_sub takes
    /// values 5 to 8.
    /// </summary>
    public enum BattleState : byte {
        //NO..
        NO_BATTLE_STATE   = 0,
        //MAIN..
        AUTOBATTLE_ON     = 1,
        AUTOBATTLE_OFF    = 2,
        BATTLE_VIEWER_HIT = 3,
        BATTLE_ENEMY_HIT  = 4,
        //SUB..
        SUB_EMPTY         = 5,
        SUB_BATTLE_ROUND  = 6,
        SUB_MAGIC_ENEMY   = 7,
        SUB_MAGIC_ALLY    = 8
    }

    private BattleState battle_state_main = BattleState.NO_BATTLE_STATE;
    private BattleState battle_state_sub  = BattleState.SUB_EMPTY;
    private Coroutine state_main_coroutine;



    private void OnEnable() {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Coroutines stop when the object is deactivated, so a splash cut off mid-sequence is
        // hidden again on enable.
        hideSplash();
    }

    private void OnDisable() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
        // After the reset, the next setTextStateMain(team) always differs from the stored state
        // and redraws.
        battle_state_main = BattleState.NO_BATTLE_STATE;
        battle_state_sub  = BattleState.SUB_EMPTY;
    }

    private void onChangeLanguage() {
        setTextStateMain();
        setTextStateSub();
    }

    private void setActiveTextsStates(bool enable) {
        tmStateMain.gameObject.SetActive(enable);
        tmStateSub.gameObject.SetActive(enable);
    }
    private void setActiveStateSplash(bool enable) {
        splashCGUI.gameObject.SetActive(enable);
    }
    #region MainState

    //основная плашка состояния
    public void setTextStateMain(bool autobattle_mode) {
        battle_state_main = autobattle_mode ? BattleState.AUTOBATTLE_ON : BattleState.AUTOBATTLE_OFF;
        setTextStateMain();
    }
    public void setTextStateMain(TeamIdx team_idx) {
        // While autobattle is on, turn changes leave the text alone; only setTextStateMain(false)
        // clears this lock. The check below skips retyping an unchanged state.
        if (battle_state_main == BattleState.AUTOBATTLE_ON) return; //юзерское управление в приоритете
        BattleState new_state = BattleModel.isInViewerTeam(team_idx) ? 
            BattleState.BATTLE_VIEWER_HIT : BattleState.BATTLE_ENEMY_HIT;
        if (battle_state_main == new_state) return;

        battle_state_main = new_state;
        setTextStateMain();
    }

    //установить текст
    private void setTextStateMain() {
        stopCoroutineStateMain();


        // The typewriter coroutine needs an active object and is skipped when the time scale is
        // 0.1 or less; the text is then set at once.
        if (gameObject.activeSelf && Time.timeScale > 0.1f) {
            StartCoroutine(TweenUI.tweenTypewriter(tmStateMain, textStateMain, 0.001f, 0f, tuneTextStateMain));
        } else {
            tmStateMain.text = textStateMain;
        }
    }

    private string textStateMain {
        get {
            switch (battle_state_main) {
                case BattleState.AUTOBATTLE_ON: return DialogsS.PANEL_BATTLE_AUTOBATTLE_ON;
                case BattleState.AUTOBATTLE_OFF: return DialogsS.PANEL_BATTLE_AUTOBATTLE_OFF;
                case BattleState.BATTLE_VIEWER_HIT: return DialogsS.PANEL_BATTLE_VIEWER_HIT;
                case BattleState.BATTLE_ENEMY_HIT: return DialogsS.PANEL_BATTLE_ENEMY_HIT;
            }
            // NO_BATTLE_STATE gives an empty main line.
            return string.Empty;
        }
    }

    //анимированная скалировка в конце анимации посимвольной анимации вывода текста
    private void tuneTextStateMain() {
        // Runs as the typewriter's completion callback; the stored handle lets
        // stopCoroutineStateMain cancel the pulse.
        state_main_coroutine = StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tmStateMain.gameObject, 1f, 1.4f, 0.15f, 0.2f));
    }

    //останавливаем тиквенный, чтобы не было мигания
    public void stopCoroutineStateMain() {
        MonoBehaviourExpands.myStopCoroutine(this, ref state_main_coroutine);
        // Restores the scale so a cancelled pulse does not leave the text enlarged.
        tmStateMain.transform.localScale = Vector3.one;
    }
    #endregion


    #region SubState
    //дополнительная плашка состояния
    public void setTextStateSub(bool selected_skill, bool enable, bool can_be_used_on_enemy = false) {
        // The skill name is shown only when the border is enabled and a skill is selected;
        // otherwise the round counter is shown if a battle processor exists.
        if (enable && selected_skill) {
            battle_state_sub = can_be_used_on_enemy ? BattleState.SUB_MAGIC_ENEMY : BattleState.SUB_MAGIC_ALLY;
        } else {
            battle_state_sub = CurState.cur_battle_processor == null ? 
                BattleState.SUB_EMPTY : BattleState.SUB_BATTLE_ROUND;
        }
        setTextStateSub();
    }

    private void setTextStateSub() {
        switch (battle_state_sub) {
            case BattleState.SUB_EMPTY: 
                tmStateSub.text = string.Empty;
                tmStateSub.color = Color.white;
                break;

            case BattleState.SUB_BATTLE_ROUND:
                // Guards redraws from a language change after the battle processor is gone.
                if (CurState.cur_battle_processor == null) break;
                // cur_round_num is zero-based, so 0 shows "1/40"; values past 39 still show 40/40.
                int round = Mathf.Clamp(CurState.cur_battle_processor.cur_round_num + 1, 1, 40);
                tmStateSub.text = string.Format("{0} {1}/{2}", DialogsS.PANEL_BATTLE_BATTLE_ROUND, round, 40);
                tmStateSub.color = Color.white;
                break;

            case BattleState.SUB_MAGIC_ENEMY:
                tmStateSub.text = Managers.battlePanel().skills.selectedSkillName;
                tmStateSub.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY;
                break;

            case BattleState.SUB_MAGIC_ALLY:
                tmStateSub.text = Managers.battlePanel().skills.selectedSkillName;
                tmStateSub.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
                break;
        }
    }
    #endregion


    #region Splash
    //показать стадию боя
    public void showSplash(string title, string descr) {
        setActiveStateSplash(true);
        setActiveTextsStates(false);


        StartCoroutine(TweenUI.tweenTypewriter(tmSplashTitle, title, 0.03f));
        StartCoroutine(TweenUI.tweenTypewriter(tmSplashDescr, descr, 0.03f));
        // Alpha is set to zero at once and then animated over 0.3 s. The splash stays 1.8 s, fades
        // for 0.5 s, and is hidden 0.5 s later.
        splashCGUI.setGroupAlpha(0f, 0f, 0f);
        splashCGUI.setGroupAlpha(-1f, 0.3f, 0f);
        StartCoroutine(TweenUI.waitAndDo(1.8f, deinitSplash));
    }

    //плавно убираем
    private void deinitSplash() {
        splashCGUI.setGroupAlpha(0f, 0.5f, 0f);
        StartCoroutine(TweenUI.waitAndDo(0.5f, hideSplash));
    }

    //скрываем плашку стадии, убирает
    private void hideSplash() {
        setActiveStateSplash(false);
        setActiveTextsStates(true);
    }
    #endregion


    #region Get Script Basics
    private tk2dTextMesh tm_state_main;
    /// <summary>
    /// Cached lookup; the Find paths must match the child object names.
    /// </summary>
    private tk2dTextMesh tmStateMain {
        get {
            if (tm_state_main == null) {
                tm_state_main = transform.Find("tmStateMain").GetComponent<tk2dTextMesh>();
            }
            return tm_state_main;
        }
    }

    private tk2dTextMesh tm_state_sub;
    private tk2dTextMesh tmStateSub {
        get {
            if (tm_state_sub == null) {
                tm_state_sub = transform.Find("tmStateSub").GetComponent<tk2dTextMesh>();
            }
            return tm_state_sub;
        }
    }

    private TweenUIColorGroup splash_cgui;
    private TweenUIColorGroup splashCGUI {
        get {
            if (splash_cgui == null) {
                splash_cgui = transform.Find("StageSplash").GetComponent<TweenUIColorGroup>();
            }
            return splash_cgui;
        }
    }
    private tk2dTextMesh tm_splash_title;
    private tk2dTextMesh tmSplashTitle {
        get {
            if (tm_splash_title == null) {
                tm_splash_title = transform.Find("StageSplash/tmTitle").GetComponent<tk2dTextMesh>();
            }
            return tm_splash_title;
        }
    }
    private tk2dTextMesh tm_splash_descr;
    private tk2dTextMesh tmSplashDescr {
        get {
            if (tm_splash_descr == null) {
                tm_splash_descr = transform.Find("StageSplash/tmDescr").GetComponent<tk2dTextMesh>();
            }
            return tm_splash_descr;
        }
    }
    #endregion
}
