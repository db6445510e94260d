/*
 * Base button on a `tk2dUIItem`. It shows a pressed object while held, greys its sliced sprites
 * when not interactive, plays click sounds, raises down, up, click and double-press events, and
 * can show a tooltip on press or lock itself for a countdown after each click. `Awake` is guarded
 * by a flag and is also called from `setName`, `setInteractive` and the sprite getters, so these
 * work before Unity runs it. The countdown keeps its end time across disabling, and `OnEnable`
 * either resumes or ends it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(tk2dUIItem))]
public class ButtonScript : MonoBehaviour
{
    #region FIELDS

    public GameObject go_btn_down;
    public tk2dTextMesh btn_name;

    tk2dSlicedSprite[] sprites;
    /// <summary>
    /// Colours are captured in `Awake`; `setInteractive(true)` restores these, not any colour set
    /// later.
    /// </summary>
    Color[] original_colors;

    bool show_tooltip_descr;

    #endregion

    #region DELEGATES

    public event System.Action action_down;
    public event System.Action action_up;
    public event System.Action action_click;
    public event System.Action<tk2dUIItem> onDownUIItem;
    public event System.Action onDownLotsOf;

    #endregion

    #region SYSTEM_METHODS

    protected virtual void Awake()
    {
        // Calls made after an early manual init return here, so the `uiItem` handlers are never
        // added twice.
        if (is_initialize_btn) return;

        IsInteractive = true;

        sprites = gameObject.GetComponentsInChildren<tk2dSlicedSprite>();

        uiItem.OnDown += OnDown;
        uiItem.OnRelease += OnRelease;
        // Up is treated like release, so the pressed object is hidden either way.
        uiItem.OnUp += OnRelease;
        uiItem.OnClick += OnClick;

        sprites_length = sprites.Length;

        original_colors = new Color[sprites_length];
        for (int i = 0; i < sprites_length; ++i)
        {
            original_colors[i] = sprites[i].color;
        }

        is_initialize_btn = true;
    }

    void OnEnable()
    {
        // Unity stops coroutines when the object is disabled. A running countdown is therefore
        // restarted here if time remains, or finished by hand if it ran out meanwhile.
        if (wait_afterclick)
        {
            if (finish_wait_interactive_time > Time.time)
            {
                StartCoroutine(waitTimeCoroutine());
            }
            else
            {
                setName(str_name);
                setInteractive(true);
            }
        }
    }

    #endregion

    #region INTERACTIVITY

    public void setInteractive(bool is_interactive)
    {
        if (!is_initialize_btn)
        {
            Awake();
        }

        IsInteractive = is_interactive;

        for (int i = 0; i < sprites_length; ++i)
        {
            // Every sprite goes either to its `Awake` colour or to `dark_color`, which is gray by
            // default.
            sprites[i].color = is_interactive ? original_colors[i] : dark_color;
        }
    }

    #endregion

    #region UP/DOWN/RELEASE

    void OnRelease()
    {
        if (IsInteractive && go_btn_down != null)
        {
            go_btn_down.SetActive(false);
        }

        if (action_up != null)
        	action_up();                                      
    }

    void OnDown()
    {
        if (IsInteractive && go_btn_down != null)
        {
            go_btn_down.SetActive(true);
        }

        // Для ButtonTeamUnitsUI.
        if (!IsInteractive && onDownUIItem != null)
        {
            onDownUIItem(uiItem);
        }

        // `action_down` and the double-press check also fire only while the button is not
        // interactive.
        if (!IsInteractive && action_down != null)
            action_down();

        if (!IsInteractive && onDownLotsOf != null)
        {
            onDownTimes();
        }

        if (show_tooltip_descr)
        {
            // The tooltip is requested on every press once `setDesc` has enabled it.
            Managers.tipManager().AddTooltipInfo(tooltip_descr, uiItem, 0.2f);
        }
    }

    int down_count = 0;
    float start_time = 0;

    /// <summary>
    /// Fires `onDownLotsOf` when a second press comes within 0.5 s of the first. Presses at 10.0
    /// and 10.3 fire it and reset the count. A second press at 10.7 only resets it, so the next
    /// press starts a new pair.
    /// </summary>
    void onDownTimes()
    {
        if (down_count == 0)
        {
            down_count = 1;

            start_time = Time.time;
        }
        else if (Time.time - start_time < 0.5f)
        {
            ++down_count;

            if (down_count >= 2)
            {
                onDownLotsOf();

                down_count = 0;
            }
        }
        else
        {
            down_count = 0;
        }
    }

    void OnClick()
    {
        // A click on a non-interactive button only plays the error sound; no events fire and no
        // countdown starts.
        if (!IsInteractive)
        {
            Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);

            return;
        }

        Managers.audioManager().playUI(sound_ui_id_click);

        // A one-shot handler: it is cleared after its first call, before the regular click event
        // fires.
        if (action_click_destroy != null)
        {
            action_click_destroy();

            action_click_destroy = null;
        }

        if (action_click != null)
             action_click();

        if (wait_afterclick)
        {
            StartCoroutine(waitTimeCoroutine());
        }
    }

    #endregion

    #region SETTERS

    public void setName(string str_name)
    {
        if (!is_initialize_btn)
        {
            Awake();
        }

        // The name is stored even when it is not shown, so the countdown's end and `OnEnable` can
        // restore the latest one.
        this.str_name = str_name;

         if (btn_name == null)
        {
            return;
        }

        ////Если кнопка в режиме ожидания, то надпись меняется в таймере автоматически.
        if ((wait_afterclick) && (finish_wait_interactive_time > Time.time))
        {
            return;
        }

        tk2dTextMeshExpands.scaledOneLineText(btn_name, str_name);
    }

    public void setDesc(bool show_tooltip = false, string descr = null)
    {
        show_tooltip_descr = show_tooltip;

        tooltip_descr = descr;
    }

    #endregion

    #region UITILS_MEHTODS

    InsideAnchor base_ia;
    InsideAnchor baseInsideAnchor
    {
        get
        {
            if (base_ia == null)
            {
                base_ia = GetComponent<InsideAnchor>();
            }

            return base_ia;
        }
    }

    public void moveInsideAnchorX(float new_x)
    {
        // Without an `InsideAnchor` on this object, this is a no-op.
        if (baseInsideAnchor == null)
        {
            return;
        }

        baseInsideAnchor.xyz_offset.x = new_x;
        baseInsideAnchor.forceUpdateAnchors();
    }

    #endregion

    #region PROPERTIES

    /*Деактивация item за один кадр деактивирует объект без вызова OnRelease/OnUp,
     * в результате спрайт остается в состоянии OnDown.*/
    tk2dUIItem tk2dui_item;
    public tk2dUIItem uiItem
    {
        get
        {
            if (tk2dui_item == null)
                tk2dui_item = gameObject.GetComponent<tk2dUIItem>();
            return tk2dui_item;
        }
    }

    tk2dSlicedSprite btn_base;
    /// <summary>
    /// Lazily found at `ButtonGraphic`; used by `setBtnColor`.
    /// </summary>
    tk2dSlicedSprite btnBase
    {
        get
        {
            if (btn_base == null)
                btn_base = transform.Find("ButtonGraphic").GetComponent<tk2dSlicedSprite>();
            return btn_base;
        }
    }

    tk2dSlicedSprite btn_down;
    tk2dSlicedSprite btnDown
    {
        get
        {
            if (btn_down == null)
                btn_down = transform.Find("ButtonGraphic/ButtonDown").GetComponent<tk2dSlicedSprite>();
            return btn_down;
        }
    }

    public Transform btnTransform
    {
        get
        {
            if (!is_initialize_btn)
            {
                Awake();
            }

            // Both getters use the first sliced sprite found in the children and assume at least
            // one exists.
            return sprites[0].transform;
        }
    }

    public Vector2 btnDimensions
    {
        get
        {
            if (!is_initialize_btn)
            {
                Awake();
            }

            return sprites[0].dimensions;
        }
    }

    // Для спавна чего-то в SceneGUIContainer.
    public string btnSortingLayer
    {
        get
        {
            return sprites[0].SortingLayer;
        }
    }

    #endregion

    #region TIMER

    // Ожидание между нажатиями.
    bool wait_afterclick;
    float waiting_interactive_time;
    float finish_wait_interactive_time;
    string str_name;

    //не установленная кнопка по умолчанию интерактивна
    public bool IsInteractive { get; private set; }

    bool is_initialize_btn;
    int sprites_length;

    public SoundUIId sound_ui_id_click = SoundUIId.CLICK_01;
    public System.Action action_click_destroy;

    Color dark_color = Color.gray;
    string tooltip_descr = string.Empty;

    /// <summary>
    /// Only arms the lock; it starts on the next click.
    /// </summary>
    public void beginInteractivityByTime(float waiting_interactive_time)
    {
        wait_afterclick = true;
        this.waiting_interactive_time = waiting_interactive_time;
    }

    public void endInteractivityByTime()
    {
        wait_afterclick = false;
    }

    IEnumerator waitTimeCoroutine()
    {
        setInteractive(false);
        // Keeps an end time that is still in the future, so resuming after `OnEnable` continues
        // the same countdown instead of restarting it.
        if (finish_wait_interactive_time < Time.time)
        {
            finish_wait_interactive_time = Time.time + waiting_interactive_time;
        }

        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        while (finish_wait_interactive_time > Time.time)
        {
            // Shows whole seconds left, truncated: 2.7 s shows 2.
            tk2dTextMeshExpands.scaledOneLineText(btn_name, ((int)(finish_wait_interactive_time - Time.time)).ToString());

            yield return wfs;
        }

        setName(str_name); 
        setInteractive(true);
    }

    #endregion

    #region COLOR

    // Colours of setBtnColor.
    public enum ButtonColor
    {
        Green = ButtonColorType.GREEN,
        /// <summary>
        /// Takes the next value after `ButtonColorType.GREEN`.
        /// </summary>
        Red,
    }

    public void setBtnColor(ButtonColor clr)
    {
        setBtnColor((int)clr);
    }

    public void setBtnColor(int clr_id)
    {
        // Ids 0 to 3 choose B, G, Gray and R; any other id falls back to G.
        string clr_name = "G";
        switch (clr_id)
        {
            case 0:
                clr_name = "B";
                break;
            case 1:
                clr_name = "G";
                break;
            case 2:
                clr_name = "Gray";
                break;
            case 3:
                clr_name = "R";
                break;
        }

        // The base sprite gets the `pushed_` variant and the `ButtonDown` sprite gets the
        // `normal_` variant of the chosen colour.
        Managers.spriteHelper().setSpriteMainLit(btnBase, string.Format("btn_base_01_pushed_{0}", clr_name));

        Managers.spriteHelper().setSpriteMainLit(btnDown, string.Format("btn_base_01_normal_{0}", clr_name));
    }

    #endregion
}
