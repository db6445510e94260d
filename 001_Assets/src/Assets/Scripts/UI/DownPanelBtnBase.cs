/*
 * Base for the bottom panel buttons. Awake wires up the icon, the sign badge and the label,
 * subscribes the click and language handlers, and draws the label once. Each subclass supplies the
 * label text, the click action and the showSign rule. OnEnable refreshes the badge, and subclasses
 * call initSignIcon again from their own events.
 */
using UnityEngine;

public abstract class DownPanelBtnBase : MonoBehaviour {
    protected const string POST_ICON_NAME = "Panel005";
    protected const string CHAT_ICON_NAME = "Panel003";
    protected const string CALENDAR_ICON_NAME = "Panel004";
    protected const string DAILY_QUEST_ICON_NAME = "Panel001";
    protected tk2dSlicedSprite ss_icon = null;
    protected tk2dTextMesh tm_name = null;
    /// <summary>
    /// Decides whether the sign badge is shown. It is read again each time initSignIcon runs.
    /// </summary>
    abstract protected bool showSign();
    SignIconUI sign_icon = null;

    abstract protected void OnDisable();
    abstract protected void onChangeLanguage();
    abstract protected void onClick();

    virtual protected void Awake() {
        ss_icon = GetComponent<tk2dSlicedSprite>();
        sign_icon = GetComponentInChildren<SignIconUI>();
        tm_name = GetComponentInChildren<tk2dTextMesh>();
        GetComponent<tk2dUIItem>().OnClick += onClick;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Called here so the label has text before any language change event arrives.
        onChangeLanguage();
    }

    virtual protected void OnEnable() {
        initSignIcon();
    }

    virtual protected void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    protected void drawIcon(string str_icon_name) {
        Managers.spriteHelper().setSpriteMainLit(ss_icon, str_icon_name);
    }

    protected void initSignIcon() {
        sign_icon.initSignIcon(showSign());
    }
}
