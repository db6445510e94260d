/*
 * Runs a tutorial overlay whose modes (splash, talk, tap, tap-helper, blocked, unblocked) are
 * switched by initPanelMode, which hides all four sub-panels and then enables at most one of them
 * plus, for most modes, the full-screen input blocker. The public entry points for splash, talk,
 * tap fingers and helper fingers each set their mode first and then start coroutines for
 * typewriter text, fades, avatar slides, delayed click arming and a repeating hint. A talk ends on
 * block clicks: a click while text is typing completes it, and a later click hides avatars and
 * runs the stored callback. The last text key and class are remembered so onChangeLanguage can
 * fetch and redraw the text for the current mode. Awake is guarded by a flag so public methods can
 * call it before Unity does.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialPanel : MonoBehaviour
{
    /// <summary>
    /// Preset width/height pairs for the size argument of the finger methods; being public static
    /// and not readonly, any assignment changes them for every caller.
    /// </summary>
    public static Vector2 SIZE_SQUARE_50          = new Vector2(50f, 50f);
    public static Vector2 SIZE_SQUARE_60          = new Vector2(60f, 60f);
    public static Vector2 SIZE_SQUARE_100         = new Vector2(100f, 100f);
    public static Vector2 SIZE_WORKSHOP_SLOT      = new Vector2(440f, 100f);
    public static Vector2 SIZE_BATTLE_SKILL       = new Vector2(90f, 90f);
    public static Vector2 SIZE_BATTLE_UNIT        = new Vector2(200f, 200f);
    public static Vector2 SIZE_BTN_FAST_MENU      = new Vector2(110f, 55f);
    public static Vector2 SIZE_BTN_NEXT_HERO      = new Vector2(150f, 150f);
    public static Vector2 SIZE_BTN_INFO_TABS      = new Vector2(140f, 54f);
    public static Vector2 SIZE_BTN_MISSION        = new Vector2(150f, 150f);
    public static Vector2 SIZE_BTN_CASTLE         = new Vector2(260f, 260f);

    /// <summary>
    /// Current mode, also read later by setStateColliders and onChangeLanguage to decide what still
    /// applies.
    /// </summary>
    public TutorialPanelMode cur_tutorial_panel_mode;

    /// <summary>
    /// Full-screen blocker; its tk2dUIItem click is what advances a talk.
    /// </summary>
    private GameObject  go_panel_block;
    private GameObject  go_panel_splash;
    private GameObject  go_panel_talk;
    private GameObject  go_panel_tap;
    private GameObject  go_panel_helper;
    
    private tk2dUIItem ui_item_block;

    #region splash
    private TweenUIColorGroup splash_cgui;
    private tk2dTextMesh txt_splash_desc;
    /// <summary>
    /// Run once the splash fade-out ends; when it is null, the splash finishes without leaving
    /// Splash mode.
    /// </summary>
    private Action func_after_splash;
    /// <summary>
    /// Splash timings in seconds: the stay delay is counted from the splash start, so fade-out
    /// begins at 1.8 s and hidePanelSplash runs at 1.8 + 0.5 = 2.3 s.
    /// </summary>
    public const float CLR_SPLSAH_IN    = 0.3f;
    public const float CLR_SPLSAH_STAY  = 1.8f;
    public const float CLR_SPLSAH_OUT   = 0.5f;    
    #endregion splash

    #region talk
    /// <summary>
    /// Static, so shared by every instance; cleared after it is invoked once or by
    /// resetCallbackAfterTalk.
    /// </summary>
    private static Action callback_after_talk = null;
    private Coroutine talk_coroutine = null;
    private BattleUnit talk_bu = null;

    /// <summary>
    /// Hero whose name onChangeLanguage re-reads for the avatar labels.
    /// </summary>
    private BarrackItemId talk_barrack_item_id = BarrackItemId.NO_HERO_ID;

    /// <remarks> Ava Left </remarks>
    private InsideAnchor talk_ia_ava_l;

    /// <remarks> Ava Left </remarks>
    private HeroAvaLiteUI talk_hero_ava_l;

    /// <remarks> Ava Left </remarks>
    private tk2dTextMesh talk_hero_name_l;

    /// <remarks> Ava Right </remarks>
    private InsideAnchor talk_ia_ava_r;

    /// <remarks> Ava Right </remarks>
    private HeroAvaLiteUI talk_hero_ava_r;

    /// <remarks> Ava Right </remarks>
    private tk2dTextMesh talk_hero_name_r;

    private tk2dTextMesh txt_talk_desc;
    private InsideAnchor ia_txt_talk_desc;

    private GameObject go_talk_arrow;

    private Coroutine ava_coroutine = null;
    private string talk_text = String.Empty;

    /// <summary>
    /// Hidden avatars sit 150 units outside their side (left negative, right positive); both show
    /// offsets are zero.
    /// </summary>
    private Vector2 ava_l_hide_y_pos = new Vector2(-150f, 0f);
    private Vector2 ava_l_show_y_pos = new Vector2( 0f,   0f);
    private Vector2 ava_r_hide_y_pos = new Vector2(150f,  0f);
    private Vector2 ava_r_show_y_pos = new Vector2( 0f,   0f);
    /// <summary>
    /// Two x offsets packed into one vector: initPanelTalk uses x (165) for viewer-side text and y
    /// (85) for enemy-side text.
    /// </summary>
    private Vector2 text_x_pos = new Vector2(165f, 85f); //1 - viewer, 2 - enemy
    /// <summary>
    /// Avatar slide duration 0.125 s with no start delay.
    /// </summary>
    private float time_add = 0.125f;
    private float delay_add = 0f;
    /// <summary>
    /// Per-letter typewriter time, so a 40-letter line takes about 40 × 0.03 = 1.2 s.
    /// </summary>
    public const float WRITE_TIME_LETTER = 0.03f;
    private Coroutine unblocking_talk_corutine = null;
    /// <summary>
    /// Clicks are ignored for the first second of a talk, after which a click completes the
    /// typewriter text at once.
    /// </summary>
    private const float DELAY_BEFORE_UNBLOCKING_FIRST_TAP = 1f;

    /// <summary>
    /// Set once the full text is on screen; onClickPanel requires it before closing the talk.
    /// </summary>
    private bool talk_text_is_showed_already = false;

    private Coroutine wait_for_helper_tooltip = null;
    /// <summary>
    /// After 6 s without closing the talk, a tap-to-continue tip appears and the arrow pulses; this
    /// repeats every 6 s.
    /// </summary>
    private const float DELAY_BEFORE_HELPER_TEXT = 6f;

    /// <summary>
    /// Arrow pulse scales from 1 to 1.3 and back, 0.2 s each way.
    /// </summary>
    private const float SCALE_ARROW_NORMAL  = 1f;
    private const float SCALE_ARROW_BIG     = 1.3f;
    private const float SCALE_ARROW_TIME    = 0.2f;

    #endregion talk

    #region tap
    private tk2dSlicedSprite spr_tap_base;
    private TutorialFingerUI finger_ui;
    private InsideAnchor ia_tap_base;
    #endregion tap

    #region helper
    /// <summary>
    /// Spawned helper fingers grouped by FingerId; fingers added without an id all go to the
    /// NO_FINGER_ID list.
    /// </summary>
    private Dictionary<FingerId, List<GameObject>> helper_finger_dictionary = new Dictionary<FingerId, List<GameObject>>();
    #endregion helper

    /// <summary>
    /// Lets Awake run its lookups and event subscription once, even though initPanelMode calls it
    /// again.
    /// </summary>
    private bool is_awaked = false;

    /// <summary>
    /// Looks up children by fixed path; a missing child makes Find return null and the following
    /// member access throws.
    /// </summary>
    private void Awake()
    {
        if (is_awaked)
            return;

        go_panel_block  = base.transform.Find("BlockPanel").gameObject;
        go_panel_splash = base.transform.Find("SplashPanel").gameObject;
        go_panel_talk   = base.transform.Find("TalkPanel").gameObject;
        go_panel_tap    = base.transform.Find("TapPanel").gameObject;
        go_panel_helper = base.transform.Find("TapHelperPanel").gameObject;
        
        ui_item_block = go_panel_block.GetComponent<tk2dUIItem>();

        #region splash
        splash_cgui    = go_panel_splash.GetComponent<TweenUIColorGroup>();
        txt_splash_desc = go_panel_splash.transform.Find("TextDesc").GetComponent<tk2dTextMesh>();
        #endregion splash

        #region talk
        talk_ia_ava_l   = go_panel_talk.transform.Find("AvaPosL").GetComponent<InsideAnchor>();
        talk_hero_ava_l = go_panel_talk.transform.Find("AvaPosL/HeroAvaLite").GetComponent<HeroAvaLiteUI>();
        talk_hero_name_l = go_panel_talk.transform.Find("AvaPosL/TextName").GetComponent<tk2dTextMesh>();

        talk_ia_ava_r   = go_panel_talk.transform.Find("AvaPosR").GetComponent<InsideAnchor>();
        talk_hero_ava_r = go_panel_talk.transform.Find("AvaPosR/HeroAvaLite").GetComponent<HeroAvaLiteUI>();
        talk_hero_name_r = go_panel_talk.transform.Find("AvaPosR/TextName").GetComponent<tk2dTextMesh>();

        txt_talk_desc   = go_panel_talk.transform.Find("Background/TextDesc").GetComponent<tk2dTextMesh>();
        ia_txt_talk_desc = txt_talk_desc.GetComponent<InsideAnchor>();

        go_talk_arrow   = go_panel_talk.transform.Find("Background/SpriteArrow").gameObject;
        // Needs the avatar and name references found just above, so it must stay after them.
        toHideStateAvas();
        #endregion talk

        #region tap
        spr_tap_base    = go_panel_tap.transform.Find("TutorialFinger/TooltipTap").GetComponent<tk2dSlicedSprite>();
        ia_tap_base     = spr_tap_base.GetComponent<InsideAnchor>();
        finger_ui       = go_panel_tap.transform.Find("TutorialFinger").GetComponent<TutorialFingerUI>();
        #endregion tap

        is_awaked = true;

        // Subscribed a single time thanks to the is_awaked guard.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    }

    /// <summary>
    /// Returns to a neutral state: unblocked, no pending talk or splash callback, non-story talk
    /// layout, avatars parked, and every coroutine on this behaviour stopped.
    /// </summary>
    public void onReconnect()
    {
        Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Unblocked);
        resetCallbackAfterTalk();
        setBackgroundTalk( false );
        toHideStateAvas();
        func_after_splash = null;
        StopAllCoroutines();
    }

    public void initPanelMode(TutorialPanelMode tutorial_panel_mode)
    {
        // Makes the panel usable even when a caller reaches it before Unity's own Awake.
        Awake();

        cur_tutorial_panel_mode = tutorial_panel_mode;

        // Any repeating hint from a previous talk is cancelled on every mode change.
        stopCoroutineHelperTooltip();

        finger_ui.skipFollowing();

        // Every sub-panel is turned off first so the switch below leaves at most one visible.
        go_panel_splash.SetActive(false);
        go_panel_talk.SetActive(false);
        go_panel_tap.SetActive(false);
        go_panel_helper.SetActive(false);

        switch (cur_tutorial_panel_mode)
        {
            case TutorialPanelMode.Splash:
                go_panel_splash.SetActive(true);
                setActiveBlock(true);
            break;

            case TutorialPanelMode.Talk:
                go_panel_talk.SetActive(true);
                setActiveBlock(true);
                go_talk_arrow.SetActive(false);
            break;

            case TutorialPanelMode.Tap:
                go_panel_tap.SetActive(true);
                setActiveBlock(true);
            break;

            case TutorialPanelMode.TapHelper:
                go_panel_helper.SetActive(true);
                // The helper mode leaves the blocker off so taps reach the highlighted UI
                // underneath.
                setActiveBlock(false);
            break;

            case TutorialPanelMode.Blocked:
                setActiveBlock(true);
            break;

            case TutorialPanelMode.Unblocked:
                setActiveBlock(false);
            break;
        }
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes.
    /// </summary>
    private void setActiveBlock(bool enable)
    {
        if (go_panel_block.activeSelf != enable)
            go_panel_block.SetActive(enable);
    }

    /// <summary>
    /// Toggles only the blocker's collider; the blocker object itself keeps its active state.
    /// </summary>
    public void setActiveBlockCollider(bool enable)
    {
        go_panel_block.GetComponent<Collider>().enabled = enable;
    }

    /// <summary>
    /// Shows a typewriter message that fades in, stays and fades out, then hands control to func.
    /// </summary>
    public void initPanelSplash(string desc, Action func = null)
    {
        Dbg.logFormat("TutorialPanel.initPanelSplash( desc {0} )", desc);

        initPanelMode(TutorialPanelMode.Splash);

        func_after_splash = func;

        StartCoroutine(TweenUI.tweenTypewriter(txt_splash_desc, desc, WRITE_TIME_LETTER, 0f));
        
        // First snaps the group transparent with zero duration, then the second call tweens it
        // over CLR_SPLSAH_IN.
        splash_cgui.setGroupAlpha(0f, 0f, 0f);
        splash_cgui.setGroupAlpha(-1f, CLR_SPLSAH_IN, 0f);

        // Fade-out is scheduled from the splash start, not from the end of the fade-in.
        StartCoroutine(TweenUI.waitAndDo(CLR_SPLSAH_STAY, deinitSplash));
    }

    private void deinitSplash()
    {
        // Fades the splash out over CLR_SPLSAH_OUT and calls hidePanelSplash when that time has
        // passed.
        splash_cgui.setGroupAlpha(0f, CLR_SPLSAH_OUT, 0f);
        StartCoroutine(TweenUI.waitAndDo(CLR_SPLSAH_OUT, hidePanelSplash));
    }

    private void hidePanelSplash()
    {
        if (func_after_splash != null)
        {
            // Switches to Blocked before the callback so the callback can set any other mode
            // without the splash staying on top.
            initPanelMode(TutorialPanelMode.Blocked);
            func_after_splash();
        }
    }

    /// <summary>
    /// Drops the pending talk callback so the next talk close runs nothing.
    /// </summary>
    public void resetCallbackAfterTalk()
    {
        callback_after_talk = null;
    }

    private void callBackAfterTalk()
    {
        if (callback_after_talk == null)
            return;

        // Runs the stored callback, then clears it so it fires once.
        callback_after_talk();
        resetCallbackAfterTalk();
    }

    /// <summary>
    /// Last text key and its class, kept so onChangeLanguage can fetch the string again in the new
    /// language.
    /// </summary>
    private string name_field_in_textclass;
    private Type name_textclass;
    private void initText(string name_field_in_textclass, Type name_textclass)
    {
        this.name_field_in_textclass    = name_field_in_textclass;
        this.name_textclass             = name_textclass;
    }

    public bool initPanelTalk(    string name_field, Type name_class,
                                BarrackItemId barrack_item_id, bool talk_viewer = true, bool in_center = false, Action callback = null)
    {
        // сначала запоминаем все данные, и в конце будем обновлять текст, если сменится язык
        initText(name_field, name_class);
        // Records the key first, then resolves it and continues with the string overload.
        return initPanelTalk(CommonFuncsView.getStringByName(name_field, name_class), barrack_item_id, talk_viewer, in_center, callback);
    }

    public bool initPanelTalk(string desc, BarrackItemId barrack_item_id, bool talk_viewer = true, bool in_center = false, Action callback = null)
    {
        Dbg.logFormat("TutorialPanel.initPanelTalk( desc {0}, BarrackItemId {1}, talk_viewer {2} )", desc, barrack_item_id, talk_viewer);
        
        // Switching to Talk also hides the arrow until the text finishes.
        initPanelMode(TutorialPanelMode.Talk);

        callback_after_talk = callback;

        // Removes the click handler so clicks during the first second do nothing; addListenerClick
        // re-adds it later.
        ui_item_block.OnClick -= onClickPanel;

        if (barrack_item_id != BarrackItemId.NO_HERO_ID)
        {
            // The speaker is searched only in the battle scene while a tutorial or story talk is
            // running; the first unit in units_order with the same barrackItemId on the speaker's
            // team gets the talk highlight.
            if (Managers.scnManager().checkScene(SceneLocationId.LOC_BATTLE) && (Managers.tutorialManager().playTutorial || Managers.storyManager().nowStoryTalk))
            {
                BattleUnitsHolder temp_battle_unit = CurState.cur_battle_processor.units_order;
                TeamIdx temp_team_idx = talk_viewer ? CurState.cur_battle_base.viewerTeamIdx : CurState.cur_battle_base.enemyTeamIdx;

                for (byte i = 0; i < temp_battle_unit.Count; i++)
                {
                    BattleUnit temp_bu = temp_battle_unit[i];
                    if (temp_bu.barrackItemId == barrack_item_id && temp_bu.teamIdx == temp_team_idx)
                    {
                        talk_bu = temp_bu;
                        HeroesBattlePlatform.setPlatformSelectTalk(talk_bu, true);
                        break;
                    }
                }
            }

            // Centered text is anchored at half the screen width with a different textureGradient;
            // side text uses the per-side offset, e.g. viewer talk puts the text at x = 165.
            txt_talk_desc.anchor = in_center ? TextAnchor.UpperCenter : TextAnchor.UpperLeft;
            if (in_center)
            {
                txt_talk_desc.textureGradient = 7;
                ia_txt_talk_desc.xyz_offset.x = CommonFuncsView.halfScreenSize.x;
            }
            else
            {
                txt_talk_desc.textureGradient = 0;
                ia_txt_talk_desc.xyz_offset.x = talk_viewer ? text_x_pos.x : text_x_pos.y;
            }
            // Applies the new offset now instead of waiting for the next anchor update.
            ia_txt_talk_desc.forceUpdateAnchors();

            // Slides in the speaker's avatar on the left for the viewer side, on the right
            // otherwise.
            showAva(barrack_item_id, talk_viewer);
        }
        talk_text = desc;
        // The typewriter calls afterTalkTextIsShowed when it finishes writing.
        talk_coroutine = StartCoroutine(TweenUI.tweenTypewriter(txt_talk_desc, talk_text, WRITE_TIME_LETTER, 0f, afterTalkTextIsShowed));

        stopCoroutineUnblocking();
        // Restarts the one-second delay before clicks are accepted.
        unblocking_talk_corutine = StartCoroutine(TweenUI.waitAndDo(DELAY_BEFORE_UNBLOCKING_FIRST_TAP, addListenerClick));

        // Starts the repeating 6 s hint for this talk.
        startCoroutineHelperTooltip();

        // Reports whether talk_bu is set, meaning a battle unit is highlighted for the speaker.
        return (talk_bu != null);

    }
    /// <summary>
    /// эту фукцию можно использовать ТОЛЬКО с сюжетным диалогом TutorialS.tutorial_478
    /// т.к. у него изменяется якорь для текста
    /// </summary>
    public void initPanelTalk(string name_field, AnchorType text_anchor, TextAnchor text_pivot, Vector2 text_pos, Action callback)
    {
        // сначала запоминаем все данные, и в конце будем обновлять текст, если сменится язык
        initText(name_field, typeof(TutorialS));
        // Text key always comes from TutorialS here.
        string desc = CommonFuncsView.getStringByName(name_field, typeof(TutorialS));
        // Passing NO_HERO_ID skips the avatar and the anchor setup in the base overload, so the
        // text layout is set entirely by the lines below.
        initPanelTalk(desc, BarrackItemId.NO_HERO_ID, true, false, callback);
        // Set after the base call so these pivot, anchor and offset values are the ones shown.
        txt_talk_desc.anchor = text_pivot;
        ia_txt_talk_desc.anchor = text_anchor;
        ia_txt_talk_desc.xyz_offset = text_pos;
        ia_txt_talk_desc.forceUpdateAnchors();
    }

    /// <summary>
    /// Switches the talk background between the story layout, sized from camera height, and the
    /// regular layout.
    /// </summary>
    public void setBackgroundTalk( bool is_story )
    {
        var ia_background = go_panel_talk.transform.Find("Background").GetComponent<InsideAnchor>();
        ia_background.size_from_camera_height = is_story;

        if (!is_story)
        {
            // Regular layout: text goes back to the upper-left anchor at y 5 and the background
            // height is fixed at 120, keeping its width.
            ia_txt_talk_desc.anchor = AnchorType.UpperLeft;
            ia_txt_talk_desc.xyz_offset.y = 5f;
            ia_txt_talk_desc.forceUpdateAnchors();

            var spr_background = go_panel_talk.transform.Find("Background").GetComponent<tk2dSlicedSprite>();
            spr_background.dimensions = new Vector2 ( spr_background.dimensions.x, 120f );
        }
        // Both layouts reset the gradient that centered talks change.
        txt_talk_desc.textureGradient = 0;
        ia_background.forceUpdateAnchors();
    }

    private void stopCoroutineUnblocking()
    {
        // Cancels the pending one-second click arming.
        MonoBehaviourExpands.myStopCoroutine(this, ref unblocking_talk_corutine);
    }

    private void addListenerClick()
    {
        // Removing first guarantees one subscription even if this runs twice; removing an absent
        // handler does nothing.
        ui_item_block.OnClick -= onClickPanel;
        ui_item_block.OnClick += onClickPanel;
    }

    /// <summary>
    /// Reached when the typewriter finishes, when a click skips the typing, or on a language
    /// change; each path ends with the full text shown, the arrow on and clicks armed.
    /// </summary>
    private void afterTalkTextIsShowed()
    {
        // Stops the typewriter so it can no longer overwrite the full text set next.
        MonoBehaviourExpands.myStopCoroutine(this, ref talk_coroutine);
        txt_talk_desc.text = talk_text;

        talk_text_is_showed_already = true;
        setActiveTalkArrow(talk_text_is_showed_already);
        // The click is armed right away, so the one-second timer is no longer needed.
        stopCoroutineUnblocking();
        addListenerClick();
    }

    private void setActiveTalkArrow(bool enable)
    {
        if (go_talk_arrow.activeSelf != enable)
            go_talk_arrow.SetActive(enable);
    }

    private void onClickPanel()
    {
        // Unsubscribes at once so one click is handled once; the paths below re-arm it when
        // needed.
        ui_item_block.OnClick -= onClickPanel;

        // A click while talk_coroutine is set only completes the text; a further click is needed
        // to close the talk.
        if (talk_coroutine != null)
        {
            afterTalkTextIsShowed();
            return;
        }

        if (!talk_text_is_showed_already)
            return;

        // Removes the battle highlight set in initPanelTalk.
        if (talk_bu != null)
        {
            HeroesBattlePlatform.setPlatformSelectTalk(talk_bu, false);
            talk_bu = null;
        }

        setActiveTalkArrow(false);

        toHideStateAvas();
        talk_text_is_showed_already = false;
        Managers.tipManager().closeTip();
        callBackAfterTalk();
        // During a tutorial or story talk the panel stays in Talk mode with the blocker up, so the
        // callback's flow sets the next mode.
        if ((!Managers.tutorialManager().playTutorial) && (!Managers.storyManager().nowStoryTalk))
        {             
            initPanelMode(TutorialPanelMode.Unblocked);
        }
    }

    /// <summary>
    /// Remembers the hero for language changes; NO_HERO_ID shows no avatar.
    /// </summary>
    private void showAva(BarrackItemId barrack_item_id, bool talk_viewer = true)
    {
        talk_barrack_item_id = barrack_item_id;
        if (talk_barrack_item_id == BarrackItemId.NO_HERO_ID)
            return;

        if (talk_viewer)
            showAvaL(talk_barrack_item_id);
        else
            showAvaR(talk_barrack_item_id);
    }

    private void showAvaR(BarrackItemId barrack_item_id)
    {
        Dbg.log("TutorialPanel.showAvaR()");

        stopAvaCoroutines();

        talk_hero_name_r.gameObject.SetActive(true);
        talk_hero_name_r.text = HeroStrings.getHeroInfo(barrack_item_id).name;

        talk_hero_ava_r.initAva(barrack_item_id);
        
        // Slides from the current offset to the show offset, then snaps to the exact end position.
        ava_coroutine = StartCoroutine(TweenUI.tweenInsideAnchorOptimized(talk_ia_ava_r, talk_ia_ava_r.xyz_offset, ava_r_show_y_pos, time_add, delay_add, toShowStateAvaR));
    }

    /// <summary>
    /// Stops the slide and sets the final offset directly so the avatar ends exactly at the show
    /// position.
    /// </summary>
    private void toShowStateAvaR()
    {
        Dbg.log("TutorialPanel.toShowStateAvaR()");
        
        stopAvaCoroutines();

        talk_ia_ava_r.xyz_offset = ava_r_show_y_pos;
        talk_ia_ava_r.forceUpdateAnchors();
    }

    private void showAvaL(BarrackItemId barrack_item_id)
    {
        Dbg.log("TutorialPanel.showAvaL()");
        
        stopAvaCoroutines();

        talk_hero_name_l.gameObject.SetActive(true);
        talk_hero_name_l.text = HeroStrings.getHeroInfo(barrack_item_id).name;

        talk_hero_ava_l.initAva(barrack_item_id);

        ava_coroutine = StartCoroutine(TweenUI.tweenInsideAnchorOptimized(talk_ia_ava_l, talk_ia_ava_l.xyz_offset, ava_l_show_y_pos, time_add, delay_add, toShowStateAvaL));
    }

    private void toShowStateAvaL()
    {
        Dbg.log("TutorialPanel.toShowStateAvaL()");
        stopAvaCoroutines();

        talk_ia_ava_l.xyz_offset = ava_l_show_y_pos;
        talk_ia_ava_l.forceUpdateAnchors();
    }

    /// <summary>
    /// Stopping the slide first keeps a running tween from moving an avatar back into view after it
    /// is hidden.
    /// </summary>
    private void toHideStateAvas()
    {
        Dbg.log("TutorialPanel.toHideStateAva()");

        stopAvaCoroutines();

        talk_hero_name_l.gameObject.SetActive(false);
        talk_hero_name_r.gameObject.SetActive(false);

        talk_ia_ava_l.xyz_offset        = ava_l_hide_y_pos;
        talk_ia_ava_l.forceUpdateAnchors();

        talk_ia_ava_r.xyz_offset        = ava_r_hide_y_pos;
        talk_ia_ava_r.forceUpdateAnchors();
    }

    private void stopAvaCoroutines()
    {
        MonoBehaviourExpands.myStopCoroutine(this, ref ava_coroutine);
    }

    /// <summary>
    /// Target size of the tap finger, kept so onChangeLanguage can lay the text out again.
    /// </summary>
    private Vector2 finger_size = Vector2.zero;

    /// <summary>
    /// Spawns a pooled helper finger that follows a 2D transform, or a 3D transform mapped to the
    /// screen, without raising the blocker.
    /// </summary>
    public TutorialFingerUI addHelperFinger(Transform following_2d, Transform following_3d, Vector2 size,
                                bool is_square = false, FingerId finger_id = FingerId.NO_FINGER_ID,
                                string sorting_layer = "TutorialLayer")
    {
        Dbg.logFormat("TutorialPanel.addHelperFinger( following_2d {0}  following_3d {1}  ... )", following_2d, following_3d);

        initPanelMode(TutorialPanelMode.TapHelper);

        // Start position: the 2D target's position, else the 3D target's screen position, else the
        // origin.
        Vector3 pos = Vector3.zero;
        if (following_2d != null)
            pos = following_2d.position;
        else if (following_3d != null)
            pos = CommonFuncsView.screenPosFrom3DInvert(following_3d);

        GameObject go_finger = PoolManager.itemsPool.Spawn(ItemsUIIds.TutorialFinger, pos, Quaternion.identity, go_panel_helper.transform);
        // Re-parented with worldPositionStays false, so its current local values are kept relative
        // to the helper panel.
        go_finger.transform.SetParent(go_panel_helper.transform, false);
        LayersManager.changeSortingLayer(go_finger, sorting_layer);

        TutorialFingerUI fui = go_finger.GetComponent<TutorialFingerUI>();
        fui.initHelperFinger(following_2d, following_3d, size, is_square, is_blackouts: false);
        // Registered under finger_id so deleteHelperFinger can despawn it later.
        addHelperFingerToDictionary(finger_id, go_finger);
        return fui;
    }

    /// <summary>
    /// Plays the tap animation on the first finger already registered under finger_id, spawning one
    /// that follows animation_0 when none exists.
    /// </summary>
    public void addHelperAnimation(Transform animation_0, Transform animation_1, Vector2 size,
                                bool is_square = false, FingerId finger_id = FingerId.NO_FINGER_ID,
                                string sorting_layer = "TutorialLayer")
    {
        List<GameObject> global_temp_array = new List<GameObject>();
        helper_finger_dictionary.TryGetValue(finger_id, out global_temp_array);

        TutorialFingerUI fui = null;
        if (global_temp_array != null && global_temp_array.Count > 0)
            fui = global_temp_array[0].GetComponent<TutorialFingerUI>();

        if (fui == null)
            fui = addHelperFinger(animation_0, null, size, is_square, finger_id, sorting_layer);

        // Animates from animation_0's position to animation_1's position mapped from 3D to the
        // screen.
        fui.showAnimationPanelTap((Vector2)animation_0.position, CommonFuncsView.screenPosFrom3DInvert(animation_1));
    }

    /// <summary>
    /// Sets up the single tap-panel finger; an empty key gives an empty text and also stops
    /// onChangeLanguage from reloading it.
    /// </summary>
    public void addTutorialFinger(string name_field, Transform following_2d, Transform following_3d, Vector2 size,
                                bool is_square = false, bool is_blackouts = false)
    {
        string desc = string.IsNullOrEmpty(name_field) ? string.Empty : CommonFuncsView.getStringByName(name_field, typeof(TutorialS));
        Dbg.logFormat("TutorialPanel.addTutorialFinger( msg {0}  following_2d {1}  following_3d {2}  ... )", desc, following_2d, following_3d);

        initPanelMode(TutorialPanelMode.Tap);

        finger_size = size;
        
        initText(name_field, typeof(TutorialS));

        Vector3 pos = Vector3.zero;
        if (following_2d != null)
            pos = following_2d.position;
        else if (following_3d != null)
            pos = CommonFuncsView.screenPosFrom3DInvert(following_3d);

        // Blackouts are available here, while helper fingers always pass false.
        finger_ui.initHelperFinger(following_2d, following_3d, size, is_square, is_blackouts);

        // Text is placed by half the target size, e.g. 100 × 100 gives (50, 50).
        finger_ui.setTextDesc(desc, size / 2f);

        // Tooltip base is sized to the target so the anchors updated in setStateColliders follow
        // it.
        spr_tap_base.dimensions = size;

        // Colliders are enabled later through waitAndDo, not in this call.
        StartCoroutine( TweenUI.waitAndDo(0f, setStateColliders, 1) );
    }

    private void setStateColliders()
    {
        // Refreshes child anchors so the colliders sit on the resized base.
        ia_tap_base.forceUpdateChildAnchors();

        finger_ui.setColliderState(true);

        // Lowers the blocker only if the mode is still Tap; if another mode was set meanwhile, its
        // blocker state is kept.
        if (cur_tutorial_panel_mode == TutorialPanelMode.Tap)
            setActiveBlock(false);
    }

    /// <summary>
    /// Устанавливает тип анимации пальца. true - длинная анимация в повторении,
    /// false - короткая анимация без повтора
    /// </summary>
    /// <param name="long_type">If set to <c>true</c> long type.</param>
    public void setAnimationType(bool long_type)
    {
        finger_ui.setAnimationType(long_type);
    }

    /// <summary>
    /// Инициализирует последний палец в момент вызова статуса Tap.
    /// Если ранее был инициализирован другой палец, он будет заблокирован.
    /// Мы получим один единственный палец, без переносов на другие объекты.
    /// Таким образом можно задать движение по координатам.
    /// </summary>
    public void initLastFinger()
    {
        finger_ui.initLastFinger();
    }

    /// <summary>
    /// Tap finger on a 2D target, animated from its position to another 2D position.
    /// </summary>
    public void addTutorialAnimation2dto2d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square = false)
    {
        addTutorialFinger(name_field, animation_0, null, size, is_square);
        finger_ui.showAnimationPanelTap(animation_0.position, animation_1.position);
    }

    public void addTutorialAnimation2dto3d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square = false)
    {
        addTutorialFinger(name_field, animation_0, null, size, is_square);
        // End point is animation_1 mapped from 3D to the screen.
        finger_ui.showAnimationPanelTap(animation_0.position, CommonFuncsView.screenPosFrom3DInvert(animation_1));
    }

    public void addTutorialAnimation3dto2d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square = false)
    {
        addTutorialFinger(name_field, animation_0, null, size, is_square);
        // Start point is animation_0 mapped from 3D to the screen.
        finger_ui.showAnimationPanelTap(CommonFuncsView.screenPosFrom3DInvert(animation_0), animation_1.position);
    }

    public void addTutorialAnimation3dto3d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square = false)
    {
        addTutorialFinger(name_field, animation_0, null, size, is_square);
        // Both points are mapped from 3D to the screen.
        finger_ui.showAnimationPanelTap(CommonFuncsView.screenPosFrom3DInvert(animation_0), CommonFuncsView.screenPosFrom3DInvert(animation_1));
    }

    public void stopTutorialAnimation()
    {
        finger_ui.stopAnimationFunc();
    }

    /// <summary>
    /// Appends to the list for finger_id, creating the list on first use.
    /// </summary>
    private void addHelperFingerToDictionary(FingerId finger_id, GameObject go_finger)
    {
        if (helper_finger_dictionary.ContainsKey(finger_id))
        {
            helper_finger_dictionary[finger_id].Add(go_finger);
        }
        else
        {
            List<GameObject> tmp_list = new List<GameObject>();
            tmp_list.Add(go_finger);
            helper_finger_dictionary.Add(finger_id, tmp_list);
        }
    }

    public void deleteAllHelperFingers()
    {
        // With nothing registered it returns early, leaving the helper panel as it is.
        if (helper_finger_dictionary.Count <= 0)
            return;

        // Passes false because removing keys while iterating Keys would throw; the Clear below
        // removes them all at once.
        foreach (FingerId finger_id in helper_finger_dictionary.Keys)
            deleteHelperFinger(finger_id, false);

        helper_finger_dictionary.Clear();

        // Hidden here, although initPanelMode turns it on again for the next helper finger.
        go_panel_helper.SetActive(false);
    }

    /// <summary>
    /// Returns every finger under finger_id to the pool; an unknown id does nothing.
    /// </summary>
    public void deleteHelperFinger(FingerId finger_id, bool remove_from_dictiionary = true)
    {
        List<GameObject> global_temp_array = null;
        if (helper_finger_dictionary.TryGetValue(finger_id, out global_temp_array))
        {
            if (global_temp_array != null)
            {
                global_temp_array.ForEach(x =>
                {
                    PoolManager.itemsPool.Despawn(x);
                });

                global_temp_array.Clear();
            }

            if (remove_from_dictiionary)
                helper_finger_dictionary.Remove(finger_id);
        }
    }

    /// <summary>
    /// After 6 s shows the tap-to-continue tip, pulses the arrow twice (the second pulse starts
    /// when the first ends) and schedules itself again, until initPanelMode stops it.
    /// </summary>
    private IEnumerator delayBeforeHelperTooltip()
    {
        yield return new WaitForSeconds(DELAY_BEFORE_HELPER_TEXT);

        Managers.tipManager().AddTooltipMessage(TutorialS.TUTORIAL_HELPER_TAP_TO_CONTINUE);

        StartCoroutine( TweenUI.scaleOriginalToNewAndBack(go_talk_arrow, SCALE_ARROW_NORMAL, SCALE_ARROW_BIG, SCALE_ARROW_TIME, SCALE_ARROW_TIME, 0f, 0f, tweenTalkArrow) );

        startCoroutineHelperTooltip();
    }

    private void tweenTalkArrow()
    {
        StartCoroutine( TweenUI.scaleOriginalToNewAndBack(go_talk_arrow, SCALE_ARROW_NORMAL, SCALE_ARROW_BIG, SCALE_ARROW_TIME, SCALE_ARROW_TIME, 0f, 0f) );
    }

    private void startCoroutineHelperTooltip()
    {
        // Stops any running hint first so only one schedule is active.
        stopCoroutineHelperTooltip();
        wait_for_helper_tooltip = StartCoroutine(delayBeforeHelperTooltip());
    }

    private void stopCoroutineHelperTooltip()
    {
        MonoBehaviourExpands.myStopCoroutine(this, ref wait_for_helper_tooltip);
    }

    #region show setting btn
    private GameObject btn_setting = null;
    /// <summary>
    /// Finds the settings button on first use and caches it.
    /// </summary>
    private GameObject btnSetting
    {
        get
        {
            if (btn_setting == null)
                btn_setting = transform.Find("ButtonSetting").gameObject;

            return btn_setting;
        }
    }

    public void stateBtnSetting(bool show)
    {
        btnSetting.SetActive(show);
    }

    private void openDlgSetting()
    {
        // Opening settings is ignored while loading blocks the GUI.
        if (Managers.blockedGUI().isBlockedLoading)
            return;

        Managers.dlgManager().AddDlgSetting(0);
    }
    #endregion show setting btn

    #region Events
    private static Action<GameObject> arb;

    /// <summary>
    /// Does nothing until a text key was recorded; otherwise re-reads the string for the current
    /// mode, and other modes ignore it.
    /// </summary>
    private void onChangeLanguage()
    {
        if (String.IsNullOrEmpty(name_field_in_textclass))
            return;

        // текст для этого экземпляра панелей
        string desc = CommonFuncsView.getStringByName(name_field_in_textclass, name_textclass);
        switch (cur_tutorial_panel_mode)
        {
            case TutorialPanelMode.Talk:
                // Fills both name labels, whichever side is visible.
                if (talk_barrack_item_id != BarrackItemId.NO_HERO_ID)
                {
                    talk_hero_name_r.text = HeroStrings.getHeroInfo(talk_barrack_item_id).name;
                    talk_hero_name_l.text = HeroStrings.getHeroInfo(talk_barrack_item_id).name;
                }
                // Replaces the text and jumps to the fully shown state, which also arms the click.
                talk_text = desc; // for momental update text
                afterTalkTextIsShowed();
                break;
            case TutorialPanelMode.Tap:
                // Cancels calls pending on the finger through Invoke before its text is replaced.
                finger_ui.CancelInvoke();
                finger_ui.setTextDesc(desc, finger_size / 2f);
                break;
        }
    }
    #endregion
}
