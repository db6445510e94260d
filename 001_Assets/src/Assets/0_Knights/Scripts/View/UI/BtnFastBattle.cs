/*
 * Autobattle toggle button: a click asks BattleModel to flip the mode and changes the icon only
 * when that request succeeds. The autobattle event and OnEnable resync the local flag from
 * CurState. The tooltip text is refreshed on language change.
 */
using UnityEngine;

public class BtnFastBattle : MonoBehaviour {
    private tk2dSlicedSprite spr_icon;
    private ButtonScript btn_base;
    private bool is_auto_battle;



    private void Awake() {
        spr_icon = transform.Find("ButtonGraphic/Icon").GetComponent<tk2dSlicedSprite>();
        btnBase.action_click += onBtnClick;
        ClientEventManagerBattle.onBattleAutobattleFlag += onBattleAutobattleFlag;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    private void onBtnClick() {
        // The local flag flips only when the request is accepted, so a refused toggle leaves the
        // icon unchanged.
        bool result = BattleModel.setAutobattle(!is_auto_battle);
        if (result) {
            is_auto_battle = !is_auto_battle;
            setBtnAutoFight(is_auto_battle);
        }
    }

    private void OnEnable() {
        // Resyncs on enable because the mode may have changed while the button was hidden.
        is_auto_battle = CurState.autobattle_mode;
        setBtnAutoFight(is_auto_battle);
    }

    private void onBattleAutobattleFlag() {
        is_auto_battle = CurState.autobattle_mode;
        setBtnAutoFight(is_auto_battle);
    }

    private void setBtnAutoFight(bool enabled) {
        string sprite_id = enabled ? "Btn_Settings_06" : "Btn_Settings_05"; //автобой вкл : выкл
        Managers.spriteHelper().setSpriteMainLit(spr_icon, sprite_id);
    }

    private void onChangeLanguage() {
        btnBase.setDesc(true, DialogsS.TOOLTIP_AUTOBATTLE);
    }

    public ButtonScript btnBase {
        get {
            if (btn_base == null) {
                btn_base = GetComponent<ButtonScript>();
            }
            return btn_base;
        }
    }
}
