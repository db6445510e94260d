/*
 * Displays one potion type with its name, experience per potion, the viewer's stock and a use
 * button that opens the potion dialog for that type. The labels are filled in setPotionUse, which
 * runs on enable and again whenever a hero's experience is raised by a potion, so the count
 * follows spending. The button caption is refreshed on language changes, and both event
 * subscriptions are removed in OnDestroy.
 */
using UnityEngine;

public class PotionUseUI : MonoBehaviour {
  public PotionType potion_type;
  PotionAvaUI potion_ava;
  tk2dTextMesh name_text;
  tk2dTextMesh exp_text;
  tk2dTextMesh count_text;
  ButtonScript btn_script;

  bool was_awaked;
  void Awake() {
    if (was_awaked) {
      return;
    }
    btn_script = GetComponentInChildren<ButtonScript>();
    potion_ava = GetComponentInChildren<PotionAvaUI>();

    name_text = transform.Find("TextCont/NameText").GetComponent<tk2dTextMesh>();
    exp_text = transform.Find("TextCont/ExpCont/ExpText").GetComponent<tk2dTextMesh>();
    count_text = transform.Find("TextCont/CountText").GetComponent<tk2dTextMesh>();

    btn_script.action_click += onUpClick;
    UIEventManager.heroExpUpByPotion += heroExpUpByPotion;

    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    // Sets the caption once now, since the language event only fires on later changes.
    onChangeLanguage();
  }

  void heroExpUpByPotion(BarrackItemId barrack_item_id) {
    if (gameObject.activeInHierarchy) {
      setPotionUse(potion_type);
    }
  }

  void onUpClick() {
    Managers.dlgManager().addDlgUsePotions(potion_type);
  }

  public void setPotionUse(PotionType potion_type) {
    this.potion_type = potion_type;
    int potion_cnt = GlobalCache.p_viewer.potionsCount(potion_type);
    name_text.text = PotionString.getPotionName(potion_type);
    exp_text.text = string.Format(DialogsS.DLG_RUNES_CHEST_EXP_PER_POTION, PotionModel.getExpByPotion(potion_type));
    count_text.text = string.Format(DialogsS.DLG_RUNES_CHEST_POTIONS_COUNS, potion_cnt);
    potion_ava.setAva(potion_type);

    // A stock of zero disables the button and tints the count yellow instead of white.
    bool potions_enough = potion_cnt > 0;
    btn_script.setInteractive(potions_enough);
    count_text.textureGradient = potions_enough ? (int)TextGradient.WHITE : (int)TextGradient.YELLOW;
  }

  void OnEnable() {
    // Redraws from the stored potion type each time the object becomes active, so the count is
    // current.
    setPotionUse(potion_type);
  }

  void onChangeLanguage() {
    btn_script.setName(DialogsS.DLG_RUNES_CHEST_BUTTON_USE);
  }

  void OnDestroy() {
    UIEventManager.heroExpUpByPotion -= heroExpUpByPotion;
    SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
  }
}
