/*
 * Signs the player in to Google Play Games through Unity's Social API. authenticate shows a
 * loading block, sets up and activates the Play Games platform once, then tries to sign in. The
 * result, whether immediate or from the platform callback, goes to processAuthentication, which
 * stores the player's id and name in MyData, saves the success in LocalSave and raises the
 * matching ClientEventManagerSocial event. try_num counts the attempts callers have made; it caps
 * the attempts and numbers them on the loading label.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MySocialManager {

    /// <summary>
    /// try_num values 0 through 14 are attempted; 15 and above are refused.
    /// </summary>
    private const int TRY_AUTHENTICATE_MAX_COUNT = 15;

    private static MySocialManager instance = null;

    // ====================================================================================================================
    private static void init() {
        // Guards the one-time setup; instance is assigned before initialize runs, so a setup that
        // throws is not retried on later calls.
        if( instance != null ) {
            return;
        }

        instance = new MySocialManager();

        instance.initialize();
    }
    // ====================================================================================================================
    private void initialize() {
        try {
            PlayGamesClientConfiguration google_play_config = new PlayGamesClientConfiguration.Builder()
                .Build();

            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesPlatform.InitializeInstance( google_play_config );

            // Activate makes Play Games the backend of Social, which authenticatePrivate and
            // processAuthentication read from.
            PlayGamesPlatform.Activate();
        }
        catch(System.Exception e) {
            Dbg.logException( "MySocialManager.init()   exception  {0}", e );
        }
    }
    // ====================================================================================================================
    public static bool wasEverAuthenticated() {
        return LocalSave.wasSocialAuthenticated;
    }
    // ====================================================================================================================
    public static void authenticate( int try_num = 0 ) {
        Managers.blockedGUI().blockLoading( LoadingTipS.TITLE_AUTHENTICATE );

        init();

        instance.authenticatePrivate( try_num );
    }
    // ====================================================================================================================
    private void authenticatePrivate( int try_num ) {
        // At the cap, the bad-version handler runs instead, and neither authentication event
        // fires.
        if( try_num >= TRY_AUTHENTICATE_MAX_COUNT ) {
            NetworkErrorProcessor.onBadGPGVersion();
            return;
        }

        // try_num 0 shows only the title; try_num 2 adds a second line with attempt number 3,
        // counted from 1.
        string loading_progress = try_num > 0 ? LoadingTipS.TITLE_AUTHENTICATE + "\n" + string.Format( LoadingTipS.SUB_TITLE_AUTHENTICATE_NUMBER, try_num + 1 ) : LoadingTipS.TITLE_AUTHENTICATE;
        Managers.blockedGUI().setLoadingLabel( loading_progress );

        Dbg.logFormat( "MySocialManager.authenticatePrivate( try_num {0} )   Social.localUser.authenticated {1}", try_num, Social.localUser.authenticated );
        // An existing session skips the platform call and reports success directly.
        if( Social.localUser.authenticated ) {
            processAuthentication( true );
            return;
        }

        try {
            // false is the silent flag, so Play Games may show its sign-in UI.
            PlayGamesPlatform.Instance.Authenticate( ( bool success ) => processAuthentication( success ), false );
        }
        catch(System.Exception e) {
            Dbg.logException( "MySocialManager.authenticatePrivate( try_num {0} )   exception {1}", try_num, e );
            // A call that throws is reported as a failed sign-in, so subscribers still get an
            // answer.
            processAuthentication( false );
        }
    }
    // ====================================================================================================================
    private static void processAuthentication( bool success ) {
        if( success ) {
            Dbg.logFormat( "MySocialManager.processAuthentication( success {0} )   Social.localUser.id {1}", success, Social.localUser.id );
            MyData.market_device_id = Social.localUser.id;
            Dbg.logFormat( "MyData.market_device_id {0}", MyData.market_device_id );

            MyData.market_name = Social.localUser.userName;

            // Read back by wasEverAuthenticated.
            LocalSave.wasSocialAuthenticated = true;

            ClientEventManagerBase.invoke( ClientEventManagerSocial.onUserAuthenticationSuccess );
        }
        else {
            Dbg.logWarning( "MySocialManager.processAuthentication( success {0} )   Failed to authenticate", success );
            ClientEventManagerBase.invoke( ClientEventManagerSocial.onUserAuthenticationFailed );
        }
    }
}
