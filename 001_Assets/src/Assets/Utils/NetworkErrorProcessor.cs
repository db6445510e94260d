/*
 * Turns network error events into error dialogs and disconnects, and runs the full reconnect
 * sequence. A single component registers itself in Awake as the static instance. init() must be
 * called after that to subscribe the handlers, and doFullReconnect uses the same instance. Most
 * main-server errors queue a dialog whose retry action is onFullReconnect, then close every
 * socket. Chat errors instead retry the chat server directly, at most once every 2 seconds. A full
 * reconnect first waits on a background thread for the old socket thread while the GUI is blocked.
 * It then resets managers and caches and connects to the main server two frames later.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

public class NetworkErrorProcessor : MonoBehaviour
{
    /// <summary>
    /// Shared across instances. Set true when the reconnect coroutine starts and false once the
    /// final connect is scheduled, which is two frames before tryConnectToMain actually runs.
    /// </summary>
    private static bool is_now_reconnect = false;

    /// <summary>
    /// Non-null while the background wait runs. It blocks a second reconnect from starting, and the
    /// coroutine polls it to know when to continue.
    /// </summary>
    private Thread reconnect_thread = null;



    /// <summary>
    /// MinValue makes the first chat retry run immediately instead of being delayed.
    /// </summary>
    private DateTime last_chat_reconnect_time = DateTime.MinValue;



    /// <summary>
    /// Set by Awake, so if several components exist, the last one to wake is used.
    /// </summary>
    private static NetworkErrorProcessor the_processor = null;
    private void Awake()
    {
        NetworkErrorProcessor.the_processor = this;
    }



    /// <summary>
    /// Throws a NullReferenceException if no component has run Awake yet. Each call subscribes
    /// every handler again, so a second call would make each event fire its handler twice.
    /// </summary>
    public static void init()
    {
        NetworkErrorProcessor.the_processor.addListeners();
    }



    private void addListeners()
    {
        ClientEventManagerConnect.connectionFailed      += onConnectionFailed;
        ClientEventManagerConnect.breakConnection       += onBreakConnection;
        ClientEventManagerConnect.tokenError            += onTokenError;
        ClientEventManagerConnect.socketError           += onSocketError;

        ClientEventManagerConnect.connectionFailedMind  += onConnectionFailedMind;

        ClientEventManagerConnect.breakConnectionChat   += onBreakConnectionChat;
        ClientEventManagerConnect.connectionFailedChat  += onConnectionFailedChat;

        ClientEventManagerMain.loggedFromAnotherPlace   += onLoggedFromAnotherPlace;

        ClientEventManagerErrors.onErrorMsg             += onErrorMsg;
        ClientEventManagerBase.error                    += onError;

        ClientEventManagerMain.onBadHandshake           += onBadHandshake;

        ClientEventManagerErrors.onAppVersionError      += onBadAppVersion;
        ClientEventManagerErrors.onIncorrectParams      += onIncorrectParams;
        ClientEventManagerErrors.onNoServerFound        += onNoServerFound;
    }

    public static bool isNowReconnect
    {
        get { return is_now_reconnect; }
    }

    /// <summary>
    /// The dialog is queued before sockets close. Its retry button starts a full reconnect, and
    /// isContinue is false.
    /// </summary>
    private void onBadHandshake()
    {
        Dbg.log("NetworkErrorProcessor.onBadHandshake()", true);

        Managers.dlgManager().addDlgErrorReconect
        (
            DialogsS.DLG_ERROR_TITLE_APP_VERSION,
            DialogsS.DLG_ERROR_MSG_BAD_HANDSHAKE,
            onFullReconnect,
            isContinue: false
        );

        disconnectAll();
    }

    private void onBadAppVersion(string my_version, string req_version)
    {
        Dbg.log("NetworkErrorProcessor.onBadAppVersion()", true);

        // Placeholders are filled in order with the client version, the required version and the
        // connected server id.
        var msg = string.Format(DialogsS.DLG_ERROR_MSG_BAD_APP_VERSION, my_version, req_version, ServerConnector.conectedServerId);

        // The dialog's button opens the store instead of reconnecting.
        Managers.dlgManager().AddDlgError
        (
            DialogsS.DLG_ERROR_TITLE_APP_VERSION,
            msg,
            DialogsS.DLG_ERROR_TITLE_APP_VERSION,
            Starter.openStore,
            isContinue: false
        );

        disconnectAll();
    }

    private void onIncorrectParams(ServerConst.ServerKind skind)
    {
        Dbg.log("NetworkErrorProcessor.onIncorrectParams()", true);

        // answer is true unless the server kind is PROD_MIND or TEST_MIND. It is used both as the
        // dialog's isContinue flag and to decide whether to disconnect, so mind-server errors
        // leave the sockets open.
        var answer = skind != ServerConst.ServerKind.PROD_MIND && skind != ServerConst.ServerKind.TEST_MIND;
        
        
        Managers.dlgManager().AddDlgError
        (
            DialogsS.DLG_ERROR_TITLE_APP_VERSION,
            DialogsS.DLG_ERROR_MSG_INCORRET_PARAMS,
            DialogsS.DLG_ERROR_TITLE_APP_VERSION,
            Starter.openStore,
            answer
        );

        if ( answer )   disconnectAll();
    }

    /// <summary>
    /// Unlike most handlers, this one queues a continuable dialog and does not disconnect.
    /// </summary>
    private void onNoServerFound()
    {
        Dbg.log("NetworkErrorProcessor.onNoServerFound()", true);

        Managers.dlgManager().addDlgErrorReconect
        (
            BaseS.ERROR_MESSAGE,
            DialogsS.DLG_ERROR_MSG_NOT_FOUND_SERVER,
            onFullReconnect,
            isContinue: true
        );
    }

    /// <summary>
    /// Public and static rather than subscribed here, so callers invoke it directly. Its button
    /// opens a store page and quits the app.
    /// </summary>
    public static void onBadGPGVersion()
    {
        Dbg.log("NetworkErrorProcessor.onBadGPGVersion()", true);

        Managers.dlgManager().AddDlgError
        (
            DialogsS.DLG_ERROR_GPG_VERSION_BTN_OK,
            DialogsS.DLG_ERROR_MSG_BAD_GPG_VERSION,
            DialogsS.DLG_ERROR_GPG_VERSION_BTN_OK,
            openStoreGPG, isContinue: false
        );
    }

    public static void onBadGameCenter()
    {
        Dbg.log("NetworkErrorProcessor.onBadGameCenter()", true);

        Managers.dlgManager().AddDlgError
        (
            DialogsS.DLG_ERROR_GAME_CENTER_BTN_OK,
            DialogsS.DLG_ERROR_MSG_BAD_GAME_CENTER,
            DialogsS.DLG_ERROR_GAME_CENTER_BTN_OK,
            openGameCenter, isContinue: false
        );
    }

    /// <summary>
    /// Disconnects after queueing the dialog; the session is not resumed without a full reconnect.
    /// </summary>
    private void onLoggedFromAnotherPlace()
    {
        Dbg.log("NetworkErrorProcessor.onLoggedFromAnotherPlace()", true);

        Managers.dlgManager().addDlgErrorReconect
        (
            DialogsS.DLG_ERROR_TITLE_CONNECTION,
            DialogsS.DLG_ERROR_MSG_FROM_ANOTHER_PLACE,
            onFullReconnect,
            isContinue: false
        );
        disconnectAll();
    }

    /// <summary>
    /// The server text is shown after a leading newline. onError below does the same for the base
    /// error event.
    /// </summary>
    private void onErrorMsg(string msg)
    {
        Dbg.log("NetworkErrorProcessor.onErrorMsg()", true);
        Managers.dlgManager().addDlgErrorReconect
        (
            BaseS.ERROR_MESSAGE,
            "\n" + msg,
            onFullReconnect,
            isContinue: false
        );
        disconnectAll();
    }

    private void onError(string msg)
    {
        Dbg.log("NetworkErrorProcessor.onError()", true);
        Managers.dlgManager().addDlgErrorReconect
        (
            BaseS.ERROR_MESSAGE,
            "\n" + msg,
            onFullReconnect,
            isContinue: false
        );
        disconnectAll();
    }

    /// <summary>
    /// Disconnects through the system-called path, unlike the handlers above.
    /// </summary>
    private void onSocketError(string msg)
    {
        Dbg.logFormat("NetworkErrorProcessor.onSocketError( {0} )", msg);

        var full_msg = string.Format("{0}\n{1}", DialogsS.DLG_ERROR_MSG_CONNECTION_LOST, DialogsS.DLG_ERROR_MSG_CHECK_INTERNET);
        Managers.dlgManager().addDlgErrorReconect(DialogsS.DLG_ERROR_TITLE_NETWORK, full_msg, onFullReconnect, isContinue: true);
        disconnectAllSystemCalled();
    }

    private void onTokenError()
    {
        Dbg.log("NetworkErrorProcessor.onTokenError()", true);

        Managers.dlgManager().addDlgErrorReconect(DialogsS.DLG_ERROR_TITLE_TOKEN, DialogsS.DLG_ERROR_MSG_TOKEN_ERROR, onFullReconnect, isContinue: true);
        disconnectAllSystemCalled();
    }

    /// <summary>
    /// Shows the same message as a socket error but with isContinue false.
    /// </summary>
    private void onBreakConnection()
    {
        Dbg.log("NetworkErrorProcessor.onBreakConnection()", true);

        var full_msg = string.Format("{0}\n{1}", DialogsS.DLG_ERROR_MSG_CONNECTION_LOST, DialogsS.DLG_ERROR_MSG_CHECK_INTERNET);
        Managers.dlgManager().addDlgErrorReconect(DialogsS.DLG_ERROR_TITLE_NETWORK, full_msg, onFullReconnect, isContinue: false);
        disconnectAllSystemCalled();
    }

    /// <summary>
    /// onConnectionFailed and onConnectionFailedMind show the same text and differ only in
    /// isContinue: true here, false for mind.
    /// </summary>
    private void onConnectionFailed(string error_msg)
    {
        Dbg.logFormat("NetworkErrorProcessor.onConnectionFailed( {0} )", error_msg);

        var full_msg = string.Format("{0}\n{1}", DialogsS.DLG_ERROR_MSG_COULD_NOT_CONNECT, DialogsS.DLG_ERROR_MSG_CHECK_INTERNET);
        Managers.dlgManager().addDlgErrorReconect(DialogsS.DLG_ERROR_TITLE_NETWORK, full_msg, onFullReconnect, isContinue: true);
        disconnectAllSystemCalled();
    }

    private void onConnectionFailedMind(string error_msg)
    {
        Dbg.logFormat("NetworkErrorProcessor.onConnectionFailedMind( {0} )", error_msg);

        var full_msg = string.Format("{0}\n{1}", DialogsS.DLG_ERROR_MSG_COULD_NOT_CONNECT, DialogsS.DLG_ERROR_MSG_CHECK_INTERNET);
        Managers.dlgManager().addDlgErrorReconect(DialogsS.DLG_ERROR_TITLE_NETWORK, full_msg, onFullReconnect, isContinue: false);
        disconnectAllSystemCalled();
    }



    /// <summary>
    /// Chat failures never show a dialog or drop the main connection; they only retry chat.
    /// </summary>
    private void onConnectionFailedChat(string error_msg)
    {
        Dbg.logFormat("NetworkErrorProcessor.onConnectionFailedChat( {0} )", error_msg);
        tryReconnectToChat();
    }

    private void onBreakConnectionChat()
    {
        Dbg.logFormat
        (
            "NetworkErrorProcessor.onBreakConnectionChat()"
        );

        tryReconnectToChat();
    }



    /// <summary>
    /// Throttles chat reconnects to one every 2 seconds. The timestamp is written when an attempt
    /// runs, not when it is scheduled. A failure 0.5 s after the last attempt waits the full 2 s,
    /// so the retry runs 2.5 s after that attempt.
    /// </summary>
    private void tryReconnectToChat()
    {
        System.Action reconnect_to_chat = () =>
        {
            this.last_chat_reconnect_time = DateTime.Now;
            ServerConnector.connectToChatServer();
        };

        if ( (DateTime.Now - this.last_chat_reconnect_time).TotalSeconds < 2d )
        {
            StartCoroutine( TweenUI.waitAndDo( 2f, reconnect_to_chat ) );
        }
        else
        {
            reconnect_to_chat();
        }
    }



    private void onFullReconnect()
    {
        // Ignores requests while a reconnect's background wait is still running, so repeated
        // dialog clicks start only one.
        if ( reconnect_thread!=null )   return;

        // The background thread blocks on the old socket thread, then clears the field. This is
        // written off the main thread and read by the coroutine's poll.
        reconnect_thread = new Thread( () =>
            {
                QSock.waitForOldThreadDone();
                this.reconnect_thread = null;
            }
        );



        // StartCoroutine runs reconnectCoroutine up to its first yield at once, so the flag is set
        // and the GUI blocked before the thread starts. The field is already non-null, so the
        // coroutine waits.
        this.StartCoroutine(reconnectCoroutine());
        this.reconnect_thread.Start();
    }

    private IEnumerator reconnectCoroutine()
    {
        is_now_reconnect = true;
        Managers.blockedGUI().blockForTokenThreadWait();

        while ( this.reconnect_thread!=null )   yield return null;

        // Reached only after the background thread has cleared reconnect_thread.
        Managers.blockedGUI().unblockForTokenThreadWait();

        Dbg.logWarning("NetworkErrorProcessor.onFullReconnect()");

        // Teardown order: stop loading and UI refreshes, reset camera and info, switch the view to
        // the main menu, reset tutorials, arena and battle, close dialogs, clear caches and
        // finally reconnect.
        Managers.loaderManager().stopUpdateLoadProgress();
        Managers.blockedGUI().onReconnect();
        Managers.upPanel().skipAllRefreshes();

        Managers.mainCameraManager().onReconnect();
        Managers.updatedInfoManager().onReconnect();

        Managers.scnManager().setViewScene
        (
            SceneLocationId.LOC_DEFAULT,
            SceneLocationId.LOC_MAINMENU
        );

        Managers.tutorialManager().onReconnect();
        Managers.tutorialPanel().onReconnect();
        Managers.storyManager().onReconnect();
        Managers.helpManager().onReconnect();

        Managers.arenaPanelUI().skipArenaPanel();
        Managers.battleController().onReconnect();
        Managers.brigadePanel().new_hero_ui.onReconnect();

        // This also closes the error dialog that started the reconnect.
        Managers.dlgManager().CloseAllDlg();

        // Cached state is cleared only after the managers above have reset.
        GlobalCache.clearForReconnect();
        CurState.clearForReconnect();
        Arena1x1.clearForReconnect();
        Managers.missionRootUI().clearForReconnect();


        doReconnect();
        is_now_reconnect = false;
    }

    /// <summary>
    /// Public entry for a full reconnect. It throws if no instance has woken, and is ignored while
    /// another reconnect is waiting.
    /// </summary>
    public static void doFullReconnect()
    {
        Dbg.log("NetworkErrorProcessor.doFullReconnect()   (public static method)", true);
        the_processor.onFullReconnect();
    }



    private void doReconnect()
    {
        StartCoroutine( reconnect() );
    }

    /// <summary>
    /// Waits two frames after the reset before connecting to the main server.
    /// </summary>
    private static IEnumerator reconnect()
    {
        Dbg.log("NetworkErrorProcessor.reconnect()", true);

        yield return null;
        yield return null;
        ServerConnector.tryConnectToMain();
    }



    /// <summary>
    /// Opens the store page, then quits the app.
    /// </summary>
    private static void openStoreGPG()
    {
        const string STORE_PATH = "market://details?id=com.google.android.play.games";

        Dbg.logFormat("NetworkErrorProcessor.openStoreGPG()   store_path {0}", STORE_PATH);

        Application.OpenURL(STORE_PATH);
        Starter.applicationQuit(true);
    }

    /// <summary>
    /// Opens a system settings URL; the app keeps running.
    /// </summary>
    private static void openGameCenter()
    {
        const string GAME_CENTER_PATH = @"App-Prefs:root=GAMECENTER";

        Dbg.logFormat("NetworkErrorProcessor.openGameCenter()   game_center_path {0}", GAME_CENTER_PATH);
        Application.OpenURL(GAME_CENTER_PATH);
    }



    /// <summary>
    /// Closes every socket through the factory, then stops the loader's downloads.
    /// </summary>
    public static void disconnectAll()
    {
        Dbg.log("NetworkErrorProcessor.disconnectAll()", true);
        QSockFactory.disconnectAll();
        stopLoading();
    }

    /// <summary>
    /// The flag is set both before and after disconnectAll, so it is true while the sockets close
    /// and still true when this returns.
    /// </summary>
    private static void disconnectAllSystemCalled()
    {
        Dbg.log("NetworkErrorProcessor.disconnectAllSystemCalled()", true);
        ServerConnector.system_called_disconnect = true;
        disconnectAll();
        ServerConnector.system_called_disconnect = true;
    }



    private static void stopLoading()
    {
        Dbg.log("NetworkErrorProcessor.stopLoading()", true);
        Managers.loaderManager().disconnectAll();
    }
}
