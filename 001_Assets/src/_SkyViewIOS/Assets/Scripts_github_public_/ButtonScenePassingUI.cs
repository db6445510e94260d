/*
 * A `ButtonScript` variant with a label, an optional icon and a sign icon. It is configured
 * through `initBtn`, which may run before Unity's `Awake`.
 */
using UnityEngine;

public class ButtonScenePassingUI : ButtonScript
{
    SignIconUI sign_icon;

    public tk2dSlicedSprite button_icon;

    bool is_initialize;

    protected override void Awake()
    {
        base.Awake();

        sign_icon = GetComponentInChildren<SignIconUI>();

        if (!btn_name)
        {
            btn_name = GetComponentInChildren<tk2dTextMesh>();
        }

        is_initialize = true;
    }

    public void initBtn(string btn_name, IconBtnsName icon_name = IconBtnsName.NO_ICON)
    {
        if (!is_initialize)
        {   
            // Runs initialisation early; the base `Awake`'s own flag keeps its handlers from being
            // added twice.
            Awake();
        }

        setName(btn_name);

        // `NO_ICON` hides the icon object; the sprite helper is still called with the id.
        button_icon.gameObject.SetActive(icon_name != IconBtnsName.NO_ICON);

        Managers.spriteHelper().setSpriteIconById(button_icon, icon_name);
    }

    public void initBtn(string btn_name, bool show_icon = false)
    {
        if (!is_initialize)
        {
            Awake();
        }

        setName(btn_name);

        button_icon.gameObject.SetActive(show_icon);
    }

    public void initSign(bool sign_enable)
    {
        sign_icon.initSignIcon(sign_enable);
    }

    public ButtonScript buttonScript
    {
        get
        {
            return this;
        }
    }
}
