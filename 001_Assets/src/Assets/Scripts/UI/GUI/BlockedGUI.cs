/*
 * Runs a full-screen overlay that blocks input and shows loading visuals while any of four flags
 * is set: loading, server wait, token-thread wait or client wait. Each block method sets its flag
 * and calls blocking(). That call either shows an opaque splash at once (loading or token-thread)
 * or fades in a dim background, spinner and label after short delays. Each unblock method clears
 * its flag, and unblocking() hides everything only when no flag is left. Delayed effects keep
 * their Coroutine handles and are stopped before being restarted. A 35-second tracker forces a
 * disconnect if a server or client block never clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockedGUI : MonoBehaviour {
  const float DELAY_LOADING_TEXT = 2f;
  const float DELAY_LOADING_ICON = 1.6f;
  const float DELAY_FADE_BASE    = 2f;
  const float DELAY_FADE_NONE    = 0f;
  /// <summary>
  /// Used as the fade duration, as the background alpha for non-opaque blocks, and as the polling
  /// interval in changeTips.
  /// </summary>
  public const float TWEEN_FADE_BASE = 0.5f;
  /// <summary>
  /// Seconds after blocking() before text_after_delay replaces the label.
  /// </summary>
  const float DELAY_FOR_DELAYED_TEXT = 4f;
  /// <summary>
  /// Seconds a tip stays on screen before changeTips picks another.
  /// </summary>
  const float CHANGE_TIPS_TIME = 8f;
  TweenUIColorGroup tcg_ui;
  BoxCollider collider_2d;
  tk2dSlicedSprite ss_fon;   
  tk2dTextMesh txt_loading;
  tk2dTextMesh progress_value;
  tk2dUIScrollbar progress_bar;
  GameObject rotate_go;
  tk2dTextMesh txt_tips;

  /// <summary>
  /// Starts true, so isBlocked holds from creation until unblockLoading runs.
  /// </summary>
  bool blocked_loading = true;   // закрывает все делая экран черным
  bool blocked_server = false;
  bool blocked_thread = false;
  bool blocked_client = false;

  /// <summary>
  /// Lets Awake run its lookups and event subscriptions only once, even though blocking() may call
  /// it first.
  /// </summary>
  private bool was_awaked = false;

  public bool isBlocked       { get { return isBlockedServer || isBlockedTokenThread || isBlockedClient || isBlockedLoading; } }
  public bool isBlockedServer { get { return blocked_server; } }
  public bool isBlockedTokenThread { get { return blocked_thread; } }
  public bool isBlockedClient { get { return blocked_client; } }
  public bool isBlockedLoading { get { return blocked_loading; } }

  /// <summary>
  /// Each handle is passed to myStopCoroutine before a new coroutine is stored, so at most one of
  /// each delayed action is pending.
  /// </summary>
  Coroutine screen_sleep_after_error;
  Coroutine show_loading_icon;
  Coroutine show_loading_text;
  Coroutine show_loading_tips;
  Coroutine change_loading_text_to_delayed_text;
  /// <summary>
  /// Label last set while blocked; setProgressBar(float) puts the percentage after it.
  /// </summary>
  string main_label = string.Empty;
  /// <summary>
  /// MyTime.curTime of the last tip change; changeTips waits CHANGE_TIPS_TIME from here.
  /// </summary>
  ulong last_tip_update_time = 0;

  private void Awake()
  {
    if (was_awaked) return;

    tcg_ui = transform.Find("Background").GetComponent<TweenUIColorGroup>();
    collider_2d = transform.Find("Background").GetComponent<BoxCollider>();
    ss_fon     = transform.Find("Background/FonSplash").GetComponent<tk2dSlicedSprite>();
    txt_loading = transform.Find("ProgressLoadingCont/TextLoading").GetComponent<tk2dTextMesh>();
    progress_bar = transform.Find("ProgressLoadingCont/ProgressBar").GetComponent<tk2dUIScrollbar>();
    rotate_go = transform.Find("ProgressLoadingCont/SpriteRotate").gameObject;
    progress_value = transform.Find("ProgressValue").GetComponent<tk2dTextMesh>();
    txt_tips = transform.Find("TextTips").GetComponent<tk2dTextMesh>();

    
    SkyViewEventManager.viewSceneSet += viewSceneSet;
    SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
    UIEventManager.dlgOpen += dlgOpen;

    // GUI enable, a normal battle close and every outgoing command all re-evaluate the server
    // block; breakConnection only cancels the timeout tracker.
    ClientEventManagerMain.onEnableGui += checkServerBlock;
    ClientEventManagerConnect.connectionWithBattleClosedNormally += checkServerBlock;
    ClientEventManagerMain.onOutCommand += (CommandFromClient command) => { checkServerBlock(); };
    ClientEventManagerMain.onFullViewerInfo += onFullViewerInfo;
    ClientEventManagerConnect.breakConnection += stopTrackForEternalLoading;

    initID();

    was_awaked = true;
  }

  /// <summary>
  /// Brings blocked_server in line with QSockFactory.isGuiShouldBeBlocked and acts only when the
  /// two differ, so repeated calls in the same state do not restart delays or the tracker.
  /// </summary>
  public void checkServerBlock()
  {
    bool blocked_conditions = QSockFactory.isGuiShouldBeBlocked;
    
    if (blocked_server && !blocked_conditions)
    {
      unblockServer();
    }
    else
    if (!blocked_server && blocked_conditions)
    {
      blockServer();          
    }

  }


  void onFullViewerInfo(HumanPerson p)
  {
    initID();
  }

  /// <summary>
  /// Battle and arena keep the screen awake. Elsewhere the system timeout returns, unless a loading
  /// block (which set NeverSleep) is still active.
  /// </summary>
  void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location)
  {
    if (new_location == SceneLocationId.LOC_BATTLE || new_location == SceneLocationId.LOC_ARENA_1X1)
    {
      Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    else
    {
      if (!isBlockedLoading)
        Screen.sleepTimeout = SleepTimeout.SystemSetting;     
    }
  }

  /// <summary>
  /// Swaps the splash for the in-game background, sized 520x260 for both sprite and mask; Build
  /// applies the new mask size.
  /// </summary>
  void onGameWasInitFromStarter()
  {
    tk2dUIMask mask = transform.Find("Background/FonSplash/MaskUI").GetComponent<tk2dUIMask>();
    Managers.spriteHelper().setSpriteMainLit(ss_fon, "Invictus_loro_backgroung_in_game");

    ss_fon.transform.position = new Vector3(0f, 120f, -249f);

    ss_fon.dimensions = new Vector2(520f, 260f);
    mask.size = new Vector2(520f, 260f);

    mask.Build();

  }


  /// <summary>
  /// An error dialog lets the device sleep again after one second; a second error restarts that
  /// wait.
  /// </summary>
  void dlgOpen(DlgBase dlg_base)
  {
    if (dlg_base is DlgError)
    {
      this.myStopCoroutine(ref screen_sleep_after_error);
      screen_sleep_after_error = StartCoroutine(TweenUI.waitAndDo(1f, () => { Screen.sleepTimeout = SleepTimeout.SystemSetting; }));
    }    
  }


  /// <summary>
  /// Cancels any pending sleep-restore so it cannot override the NeverSleep that blockLoading sets.
  /// Server and client flags are dropped and replaced by a loading block.
  /// </summary>
  public void onReconnect()
  {
    Dbg.log("BlockedGUI.onReconnect()");

    this.myStopCoroutine(ref screen_sleep_after_error);

    unblockServer();
    unblockClient();
    blockLoading(LoadingTipS.TITLE_CONNECTING);
  }

  public void blockServer()
  {
    // The flag is set even when a loading or token-thread overlay is already showing; those keep
    // their opaque screen. TITLE_BAD_CONNECTION replaces the label after 4 seconds.
    Dbg.logFormat("BlockedGUI.blockServer()  blocked_server {0}  time {1}", blocked_server, MyTime.curTime);

    blocked_server = true;

    if (!isBlockedLoading && !isBlockedTokenThread)
      blocking(LoadingTipS.TITLE_WAIT_FOR_SERVER, LoadingTipS.TITLE_BAD_CONNECTION);    
  }


  public void blockForTokenThreadWait()
  {
    Dbg.log("BlockedGUI.blockForTokenThreadWait()");

    blocked_thread = true;

    // Redraws unconditionally, so it takes over from any lighter block already shown.
    blocking(LoadingTipS.TITLE_TOKEN_THREAD_WAIT, null);
  }

  public void blockClient()
  {
    blockClient(LoadingTipS.TITLE_WAIT);
  }


  public void blockClient(string label)
  {
    Dbg.logFormat("BlockedGUI.blockClient( label {0} )", label);

    blocked_client = true;

    if (!isBlockedLoading && !isBlockedTokenThread)
      blocking(label, null);
  }


  public void blockLoading(string label)
  {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;

    // Null becomes empty, so the label and log get a string.
    if (string.IsNullOrEmpty(label))
      label = string.Empty;

    Dbg.logFormat("BlockedGUI.blockLoading( label {0} )", label);

    blocked_loading = true;

    // A token-thread overlay keeps its label; only the flag changes.
    if (!isBlockedTokenThread)
      blocking(label, null);
  }



  public void unblockServer()
  {
    Dbg.logFormat("BlockedGUI.unblockServer()");

    blocked_server = false;

    unblocking();
  }

  public void unblockForTokenThreadWait()
  {
    Dbg.log("BlockedGUI.unblockForTokenThreadWait()");

    blocked_thread = false;

    unblocking();
  }

  public void unblockClient()
  {
    Dbg.log("BlockedGUI.unblockClient()");

    blocked_client = false;
    
    unblocking();    
  }

  /// <summary>
  /// After hiding, reports completion and re-runs viewSceneSet with the current location for both
  /// arguments. With the loading flag now off, this restores the right sleep timeout.
  /// </summary>
  public void unblockLoading()
  {
    Dbg.log("BlockedGUI.unblockLoading()");

    blocked_loading = false;

    unblocking();
    UIEventManager.loadingComplete();

    viewSceneSet(Managers.scnManager().view_location, Managers.scnManager().view_location);    
  }

  public void setLoadingLabel(string loading_label)
  {
    // Ignored when nothing is blocked, which is why blocking() is only called after a flag is set.
    if (!isBlocked) return;

    main_label = loading_label;
    txt_loading.text = main_label;
  }

  public string getLoadingLabel
  {
    get { return txt_loading.text; }
  }


  /// <summary>
  /// Works only during a loading block. Example: label "Loading" and value 0.5 give "Loading
  /// 50%", and the bar is set to 0.5.
  /// </summary>
  public void setProgressBar(float value = 0f)
  {
    if (!isBlockedLoading) return;

    txt_loading.text = string.Format("{0}   {1}%", main_label, value * 100f);
    progress_bar.Value = value;
  }

  /// <summary>
  /// Writes preformatted text to the separate progress_value field and leaves txt_loading
  /// untouched.
  /// </summary>
  public void setProgressBar(string progress_val_str, float koef_load)
  {
    if (!isBlockedLoading) return;

    progress_value.text = progress_val_str;
    progress_bar.Value = koef_load;    
  }

  void blocking(string loading, string text_after_delay)
  {
    // Ensures cached child references exist if a block call comes before Unity has run Awake.
    if (!was_awaked) Awake();

    collider_2d.enabled = true;
    setLoadingLabel(loading);
    
    // Opaque mode shows the splash at full alpha with the icon, text and tips visible at once.
    // Otherwise the background fades to 0.5 after 2s, the icon appears at 1.6s and the text at 2s,
    // and only this mode starts the timeout tracker.
    if (isBlockedLoading || isBlockedTokenThread)
    {
      ss_fon.gameObject.SetActive(true);
      tcg_ui.setGroupAlpha(1f, 0f);
      showLoadingIcon(true, DELAY_FADE_NONE);
      showLoadingText(true, DELAY_FADE_NONE);
      showLoadingTips(true, DELAY_FADE_NONE);
    }
    else
    {
      ss_fon.gameObject.SetActive(false);
      startFadeBackground(TWEEN_FADE_BASE, DELAY_FADE_BASE);
      showLoadingIcon(true, DELAY_LOADING_ICON);
      showLoadingText(true, DELAY_FADE_BASE);
      showLoadingTips(false, DELAY_FADE_BASE);

      startTrackForEternalLoading();
    }

    showProgressBar(isBlockedLoading && !isBlockedTokenThread);
    
    // A null second label cancels any earlier delayed swap.
    changeLoadingTextToDelayedText(text_after_delay);    
  }



  void unblocking()
  {
    // Loading and token-thread blocks have no timeout, so the tracker stops once client and server
    // are both clear, even if the overlay stays.
    if (!isBlockedClient && !isBlockedServer)
    {
      stopTrackForEternalLoading();
    }

    if (isBlocked) return;

    Dbg.log("BlockedGUI.unblocking()");

    collider_2d.enabled = false;    
    txt_loading.text = string.Empty;

    startFadeBackground(0f, DELAY_FADE_NONE);
    showLoadingIcon(false, 0f);
    showLoadingText(false, 0f);
    showLoadingTips(false, 0f);
    showProgressBar(false);    
  
    changeLoadingTextToDelayedText(null);    
  }



  /// <summary>
  /// Stopping tcg_ui's coroutines keeps an earlier delayed fade-in from overriding this fade.
  /// </summary>
  void startFadeBackground(float alpha_value, float delay)
  {
    tcg_ui.StopAllCoroutines();
    tcg_ui.setGroupAlpha(alpha_value, TWEEN_FADE_BASE, delay);
  }

  void showLoadingText(bool enable, float delay)
  {
    // Cancelling first stops a delayed show from reappearing after a later hide.
    this.myStopCoroutine(ref show_loading_text);

    if (enable)
    {
      show_loading_text = StartCoroutine(TweenUI.waitAndDo(delay, () => {
        txt_loading.gameObject.SetActive(true);
      }));
    }
    else
      txt_loading.gameObject.SetActive(false);    
  }

  void showLoadingIcon(bool enable, float delay)
  {
    this.myStopCoroutine(ref show_loading_icon);

    if (enable)
    {
      show_loading_icon = StartCoroutine(TweenUI.waitAndDo(delay, () => {
        rotate_go.SetActive(true);
      }));
    }
    else
      rotate_go.SetActive(false);    
  }



  void showProgressBar(bool enable)
  {
    // Clears text left from the previous load each time the bar is toggled.
    progress_value.text = string.Empty;
    progress_value.gameObject.SetActive(enable);
    progress_bar.gameObject.SetActive(enable);    
  }

  void showLoadingTips(bool enable, float delay)
  {
    this.myStopCoroutine(ref show_loading_tips);

    if (enable)
    {
      show_loading_tips = StartCoroutine(changeTips(delay));
    }
    else
      txt_tips.gameObject.SetActive(false);    
  }

  void changeLoadingTextToDelayedText(string text_after_delay)
  {
    this.myStopCoroutine(ref change_loading_text_to_delayed_text);

    // Null or empty only cancels; no new swap is scheduled.
    if (!string.IsNullOrEmpty(text_after_delay))
    {
      change_loading_text_to_delayed_text = StartCoroutine(TweenUI.waitAndDo(DELAY_FOR_DELAYED_TEXT, () => {

        setLoadingLabel(text_after_delay);
      })); 
      
    }
  }

  void onNextGameTip()
  {    
    changeLoadingTips(AdvicesFactory.getNextGameAdvice());
  }

  void onPrevGameTip()
  {
    changeLoadingTips(AdvicesFactory.getPrevGameAdvice());
  }


  /// <summary>
  /// Resetting the timestamp postpones the next automatic change by a full CHANGE_TIPS_TIME.
  /// </summary>
  void changeLoadingTips(string tip)
  {
    txt_tips.text = tip;
    last_tip_update_time = MyTime.curTime;
  }

  IEnumerator changeTips(float delay)
  {
    // Zero delays, such as DELAY_FADE_NONE, skip the wait.
    if (delay > 0.0002f)
      yield return new WaitForSeconds(delay);

    txt_tips.gameObject.SetActive(true);

    if (MyTime.curTime < 1)
      txt_tips.text = AdvicesFactory.gameAdvice();

    // Runs until showLoadingTips stops it. It checks every 0.5s and changes the tip once 8 seconds
    // have passed since last_tip_update_time.
    while (true)
    {
      while (MyTime.secondsFromPrevCurTimeToCurTime(last_tip_update_time) < CHANGE_TIPS_TIME)
      {
        yield return new WaitForSeconds(TWEEN_FADE_BASE);
      }

      txt_tips.text = AdvicesFactory.gameAdvice();
      last_tip_update_time = MyTime.curTime;
    }

  }


  /// <summary>
  /// Each second it rechecks the server block and exits as soon as nothing is blocked. Starting at
  /// 35, it exits after 35 passes (about 35s) if still blocked, then logs the stuck flags and
  /// disconnects everything.
  /// </summary>
  IEnumerator eternalLoadingTracker(float seconds_left)
  {
    while (seconds_left > 0f)
    {
      yield return new WaitForSeconds(1f);

      checkServerBlock();

      if (!isBlocked)
        yield break;

      seconds_left -= 1f;
    }

    Dbg.logErr("BlockedGUI.eternalLoadingTracker()   eternal loading detected!!   blocked_client {0}  blocked_server {1}  blocked_loading {2}", blocked_client, blocked_server, blocked_loading);
    NetworkErrorProcessor.disconnectAll();
  }


  Coroutine eternal_loading_tracker;

  private void startTrackForEternalLoading()
  {
    // Restarting gives each new non-opaque block a fresh 35-second countdown.
    stopTrackForEternalLoading();

    eternal_loading_tracker = StartCoroutine(eternalLoadingTracker(35f));
  }

  private void stopTrackForEternalLoading()
  {
    this.myStopCoroutine(ref eternal_loading_tracker);
  }

  private void Update()
  {
    if (rotate_go.activeSelf)
    {
      // Spins the loading icon at 300 degrees per second around z while it is shown.
      rotate_go.transform.Rotate(Vector3.forward * Time.deltaTime * -300);
    }


    if (txt_viewer_id != null)
    {
      // Refreshes the identity line every frame with the time, zone, bundle server index, server
      // id, viewer uid and device id.
      txt_viewer_id.text = string.Format("{0}({1})({2})({3}) {4} / {5}", string.Format("{0:dd_HH:mm:ss}", MyTime.Now), MyTime.timeZone, LoaderManager.cur_bundle_server_idx, server_id, viewer_uid, MyData.deviceId);
    }
  }



  tk2dTextMesh txt_viewer_id;
  int server_id = -1;
  string viewer_uid;

  /// <summary>
  /// Called from Awake and on full viewer info. viewer_uid keeps its earlier value while
  /// GlobalCache.viewer_id is null.
  /// </summary>
  void initID()
  {
    txt_viewer_id = transform.Find("ViewerId").GetComponent<tk2dTextMesh>();
    server_id     = LocalSave.server_id;

    if (GlobalCache.viewer_id != null)
    {
      viewer_uid = GlobalCache.viewer_id.uid.ToString();
    }
  }
}
