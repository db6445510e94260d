/*
 * Switches the arena panel between three child sections: the menu buttons, the offline arena and
 * the 1x1 arena. It also keeps the sign icons on the two menu buttons up to date. The flags
 * is_offline and is_1x1 remember which section was last chosen, so OnEnable shows that section
 * again, and skipArenaPanel clears them. The menu buttons only ask the scene manager for a
 * location. Sign icons are refreshed from arena events while the panel is enabled, and each time
 * the main section is shown. Child buttons, section components and the tutorial component are
 * looked up or created on first use and then cached.
 */
using UnityEngine;

public class ArenaPanelUI : MonoBehaviour
{
    /// <summary>
    /// Names which one of the three child objects setPart leaves active; the other two are
    /// deactivated.
    /// </summary>
    private enum ArenaPart : byte
    {
        MAIN,
        OFFLINE,
        ARENA1x1
    }

    /// <summary>
    /// Awake overwrites these serialized references with transform.Find by name. The children
    /// therefore must be called ArenaBtns, ArenaOffline and Arena1x1.
    /// </summary>
    [SerializeField]
    GameObject arena_btns_part;
    [SerializeField]
    GameObject offline_arena_part;
    [SerializeField]
    GameObject online_aren_part;

    SignIconUI arena_offline_sign_icon;
    SignIconUI arena_1x1_sign_icon;

    /// <summary>
    /// Set by setArenaOfflineLocation and setDuelLocation, and cleared by skipArenaPanel. If both
    /// are true, OnEnable checks is_offline first, so the offline section wins.
    /// </summary>
    bool is_offline = false;
    bool is_1x1 = false;

    ButtonScript btn_offline_arena;
    ButtonScript btn_1x1_arena;
    ArenaOfflinePartUI offline_arena_part_ui;
    Arena1x1PartUI arena1x1_part_ui;

    ArenaPanelTutorial arena_panel_tutorial;

    void Awake()
    {
        arena_btns_part = transform.Find("ArenaBtns").gameObject;
        offline_arena_part = transform.Find("ArenaOffline").gameObject;
        online_aren_part = transform.Find("Arena1x1").gameObject;

        // btnOfflineArena and btn1x1Arena look inside arena_btns_part, so that field must be
        // assigned above first. Passing true lets GetComponentInChildren find an icon that is
        // currently inactive.
        arena_offline_sign_icon = btnOfflineArena.transform.GetComponentInChildren<SignIconUI>(true);
        arena_1x1_sign_icon = btn1x1Arena.transform.GetComponentInChildren<SignIconUI>(true);

        // Кнопка ARENA offline
        btnOfflineArena.action_click += onCLickOfflineArenaBtn;
        // Кнопка PVP duel
        btn1x1Arena.action_click += onCLickDuelBtn;
        btn1x1Arena.onDownUIItem += onDownUIItem;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        // Called once directly so the button labels are set before any language-change event
        // arrives.
        onChangeLanguage();
    }

    void OnEnable()
    {
        // Arena events are subscribed only while enabled, so sign icons are refreshed only while
        // the panel is shown.
        ClientEventManagerArena.onArena1x1_Counts += onArena1x1_Counts;
        ClientEventManagerArena.onArenaOfflineWonYouCount += onArenaOfflineWonYouCount;
        ClientEventManagerArena.onArenaOfflineReflectedAttacks += onArenaOfflineReflectedAttacks;

        // Rechecked on every enable. For example, a viewer at level 11 gets a non-interactive duel
        // button until they reach level 12 and the panel is enabled again.
        btn1x1Arena.setInteractive(GlobalCache.p_viewer.hasNeededLevel(12));

        // For example, after setDuelLocation sets is_1x1, disabling and re-enabling the panel
        // opens the 1x1 section again rather than the menu.
        if (is_offline)
        {
            setPart(ArenaPart.OFFLINE);
        }
        else if (is_1x1)
        {
            setPart(ArenaPart.ARENA1x1);
        }
        else
        {
            setPart(ArenaPart.MAIN);
        }
    }

    void OnDisable()
    {
        ClientEventManagerArena.onArena1x1_Counts -= onArena1x1_Counts;
        ClientEventManagerArena.onArenaOfflineWonYouCount -= onArenaOfflineWonYouCount;
        ClientEventManagerArena.onArenaOfflineReflectedAttacks -= onArenaOfflineReflectedAttacks;
    }

    // ---------------------------------------------------------------------------------------------
    // PUBLIC METHODS
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Если кликать передумал
    /// </summary>
    public void skipArenaPanel()
    {
        is_offline = false;
        is_1x1 = false;
    }

    public void setArenaBaseLocation()
    {
        // Shows the menu and clears both flags, so the next enable also starts at the menu.
        setPart(ArenaPart.MAIN);
        skipArenaPanel();
    }

    public void setDuelLocation()
    {
        is_1x1 = true;
        setPart(ArenaPart.ARENA1x1);
    }

    public void setArenaOfflineLocation()
    {
        is_offline = true;
        setPart(ArenaPart.OFFLINE);
    }

    public void returnToBaseArena()
    {
        Managers.scnManager().setViewScene(SceneLocationId.LOC_ARENA_BASE, SceneLocationId.LOC_MAINMENU);
    }

    public void onCLickDuelBtn()
    {
        Managers.scnManager().setViewScene(SceneLocationId.LOC_ARENA_1X1, SceneLocationId.LOC_MAINMENU);
    }

    public void onCLickOfflineArenaBtn()
    {
        Managers.scnManager().setViewScene(SceneLocationId.LOC_ARENA_OFFLINE, SceneLocationId.LOC_MAINMENU);
    }

    // ---------------------------------------------------------------------------------------------
    // EVENTS HANDLERS
    // ---------------------------------------------------------------------------------------------

    void onDownUIItem(tk2dUIItem uiitem)
    {
        Managers.tipManager().AddTooltipInfo(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, 12), uiitem);
    }

    /// <summary>
    /// Выставление текста плашек на кнопках.
    /// </summary>
    private void onChangeLanguage()
    {
        btnOfflineArena.setName(ArenaS.OFFLINE_ARENA_BTN);
        btn1x1Arena.setName(ArenaS.ONLINE_ARENA_BTN);
    }

    /// <summary>
    /// Отображение частей панели.
    /// </summary>
    /// <param name="part"></param>
    private void setPart(ArenaPart part)
    {
        switch (part)
        {
            case ArenaPart.MAIN:
                arena_btns_part.SetActive(true);
                offline_arena_part.SetActive(false);
                online_aren_part.SetActive(false);
                // Only the main section refreshes the icons, because they sit on the menu buttons
                // that this section shows.
                checkSignIcons();
                break;
            case ArenaPart.OFFLINE:
                arena_btns_part.SetActive(false);
                offline_arena_part.SetActive(true);
                online_aren_part.SetActive(false);
                break;
            case ArenaPart.ARENA1x1:
                arena_btns_part.SetActive(false);
                offline_arena_part.SetActive(false);
                online_aren_part.SetActive(true);
                break;
        }
    }

    void onArenaOfflineWonYouCount()
    {
        checkArenaOfflineSignIcon();
    }

    void onArenaOfflineReflectedAttacks()
    {
        checkArenaOfflineSignIcon();
    }

    void onArena1x1_Counts()
    {
        checkArena1x1SignIcon();
    }

    void checkSignIcons()
    {
        checkArenaOfflineSignIcon();
        checkArena1x1SignIcon();
    }

    void checkArenaOfflineSignIcon()
    {
        // Shows the offline sign when the won-you list reports a change.
        arena_offline_sign_icon.initSignIcon(
            GlobalCache.p_viewer.arena_offline_info.won_you_list.checkArenaOfflineChanged());
    }

    void checkArena1x1SignIcon()
    {
        // Shows the duel sign when ArenaModel says an enemy can be shown in the 1x1 arena.
        arena_1x1_sign_icon.initSignIcon(
            ArenaModel.canShowEnemyInArena1x1());
    }

    // ---------------------------------------------------------------------------------------------
    // GS
    // ---------------------------------------------------------------------------------------------

    public ButtonScript btnOfflineArena
    {
        get
        {
            // The lookup happens on first access and is then cached. It depends on arena_btns_part
            // already being set.
            if (btn_offline_arena == null)
            {
                btn_offline_arena = arena_btns_part.transform.Find("BtnArenaOffline").GetComponent<ButtonScript>();
            }

            return btn_offline_arena;
        }
    }

    public ButtonScript btn1x1Arena
    {
        get
        {
            if (btn_1x1_arena == null)
            {
                btn_1x1_arena = arena_btns_part.transform.Find("BtnArena1x1").GetComponent<ButtonScript>();
            }

            return btn_1x1_arena;
        }
    }

    public ArenaOfflinePartUI arenaOffline
    {
        get
        {
            // Fetched from the offline section object on first use. ArenaPanelTutorial uses this
            // to find the variant battle button.
            if (offline_arena_part_ui == null)
            {
                offline_arena_part_ui = offline_arena_part.GetComponent<ArenaOfflinePartUI>();
            }

            return offline_arena_part_ui;
        }
    }

    public Arena1x1PartUI arena1x1
    {
        get
        {
            if (arena1x1_part_ui == null)
            {
                arena1x1_part_ui = online_aren_part.GetComponent<Arena1x1PartUI>();
            }

            return arena1x1_part_ui;
        }
    }

    // ---------------------------------------------------------------------------------------------
    // TUTORIAL
    // ---------------------------------------------------------------------------------------------

    public ArenaPanelTutorial tutorial()
    {
        // The component is added to this GameObject on the first call and reused afterwards.
        if (arena_panel_tutorial == null)
        {
            arena_panel_tutorial = gameObject.AddComponent<ArenaPanelTutorial>();
        }

        return arena_panel_tutorial;
    }
}
