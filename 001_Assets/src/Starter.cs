/*
 * Runs app start-up as a chain of steps. Start sets up logging, device data, saved settings and
 * notifications, then either opens a language-setup dialog or begins authentication. A successful
 * authentication leads to a request for the advertising identifier, which races a countdown
 * coroutine, and either result calls startAll. startAll starts the modules, subscribes to server
 * events and connects to the main server. Those later events pick a server, load bundles and open
 * the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Starter: MonoBehaviour
{
	void Start()
	{
		Dbg.init();
		Dbg.logFormat( "Starter.Start()  version {0}", Application.version );
		MyData.platform_version = SystemInfo.operatingSystem;
		MyData.device_name = SystemInfo.deviceModel;
		MyData.the_locale = Application.systemLanguage.ToString();
		Dbg.logFormat( "   platform_version {0}   device_name {1}   the_locale {2}", MyData.platform_version, MyData.device_name, MyData.the_locale );
		DbgTouchLogTracker.Init();
		
		LocalSave.checkSave();
		GraphicsQuality.setQualityMode();
		PreciseLocale.Refresh();
		HOGNotifications.updateNotifications( true );
		
		MyStatistics.trackEvent( StatisticsId.applicationLoaded );
		
		// No saved language means the setup dialog is opened and setId is not called here, so
		// authentication waits until the public setId is called.
		if( LocalSave.language == Language.NONE )
		{
			Managers.dlgManager().AddDlgPrepareSetting();
		}
		else
		{
			Localization.getInstance().initSystemLangs();
			setId();
		}
	}
	
	
	public void setId()
	{
		// The failure count is static and reset here. The handlers are subscribed before
		// authenticate so that a result raised during that call is still received.
		authentication_failed_count = 0;
		Managers.blockedGUI().blockLoading( LoadingTipS.TITLE_AUTHENTICATE );
		ClientEventManagerSocial.onUserAuthenticationSuccess += onUserAuthenticationSuccess;
		ClientEventManagerSocial.onUserAuthenticationFailed += onUserAuthenticationFailed;
		MySocialManager.authenticate( 0 );
	}
	
	
	void onUserAuthenticationSuccess()
	{
		// Unsubscribing both handlers first keeps a repeated event from starting getAdvertisingId
		// again.
		ClientEventManagerSocial.onUserAuthenticationSuccess -= onUserAuthenticationSuccess;
		ClientEventManagerSocial.onUserAuthenticationFailed -= onUserAuthenticationFailed;
		authentication_failed_count = 0;
		
		Dbg.log( "Starter.onUserAuthenticationSuccess()" );
		MyStatistics.trackEvent( StatisticsId.authenticationSuccess );
		getAdvertisingId();
	}
	
	
	void onUserAuthenticationFailed()
	{
		// The handlers stay subscribed, so each failure retries with the new count. For example,
		// the third failure passes 3, and there is no upper limit here.
		++authentication_failed_count;
		MyStatistics.trackEvent( StatisticsId.authenticationFailed, authentication_failed_count.ToString() );
		MySocialManager.authenticate( authentication_failed_count );
	}
	
	
	static int authentication_failed_count = 0;
	
	
	void stopGetAdvertisingIdCoroutine()
	{
		this.myStopCoroutine( ref get_advertising_id_coroutine );
	}
	
	
	void startGetAdvertisingIdCoroutine()
	{
		stopGetAdvertisingIdCoroutine();
		get_advertising_id_coroutine = StartCoroutine( waitForAdvertisingIdGot() );
	}
	
	
	Coroutine get_advertising_id_coroutine;
	
	
	IEnumerator waitForAdvertisingIdGot()
	{
		string advertising_id = LocalSave.advertisingId;
		// The wait is 15 seconds when no id was saved before and 5 when one was. The label counts
		// down 15, 14 … 1.
		int wait_time = string.IsNullOrEmpty( advertising_id ) ? 15 : 5;
		
		for( int i = 0; i < wait_time; ++i )
		{
			Managers.blockedGUI().setLoadingLabel( string.Format( LoadingTipS.TITLE_GET_ADVERTISING_ID, wait_time - i ) );
			yield return new WaitForSeconds(1.0f);
		}
		
		Dbg.logFormat( "Starter.waitForAdvertisingIdGot()  {0} secs lasts. Starting all", wait_time );
		// On timeout, the previously saved id is passed on, which may be empty. The coroutine
		// field is still set, so the callback's guard lets it proceed.
		advertisingIdentifierCallback( advertising_id, false, string.Empty );
	}
	
	
	void getAdvertisingId()
	{
		Dbg.log( "Starter.getAdvertisingId()" );
		
		Managers.blockedGUI().blockLoading( string.Format( LoadingTipS.TITLE_GET_ADVERTISING_ID, " " ) );
		startGetAdvertisingIdCoroutine();
		// A false return means the platform cannot supply the id. The countdown is then cancelled
		// and start-up continues without an id.
		bool getting_identifier_not_supported = ! Application.RequestAdvertisingIdentifierAsync( advertisingIdentifierCallback );
		
		if( getting_identifier_not_supported )
		{
			stopGetAdvertisingIdCoroutine();
			startAll();
		}
	}
	
	
	void advertisingIdentifierCallback( string advertising_id, bool tracking_enabled, string error_msg )
	{
		Dbg.logFormat( "Starter.advertisingIdentifierCallback( advertising_id {0}  tracking_enabled {1}  error_msg {2} )", advertising_id, tracking_enabled, error_msg );
		
		// With no countdown recorded, the callback returns without saving the id or calling
		// startAll.
		if( null == get_advertising_id_coroutine )
		{
			return;
		}
		
		// An error is only logged. The id is still stored and start-up continues.
		if( ! string.IsNullOrEmpty( error_msg ) )
		{
			Dbg.logErr( "Starter.advertisingIdentifierCallback( advertising_id {0}  tracking_enabled {1}  error_msg {2} )", advertising_id, tracking_enabled, error_msg );
		}
		
		LocalSave.advertisingId = advertising_id;
		MyData.device_advertising_id = advertising_id;
		
		stopGetAdvertisingIdCoroutine();
		startAll();
	}
	
	
	void startAll()
	{
		Dbg.log( "Starter.startAll()" );
		
		Managers.blockedGUI().blockLoading( LoadingTipS.TITLE_CONNECTING );
		MyTime.init();
		InitModules.initAllModules();
		SoundHeroesFactory.setSoundToDictionary();
		ParticleHeroesFactory.setParticleToDictionary();
		NetworkErrorProcessor.init();
		DailyQuestInfo.init();
		GlobalCache.initGlobalCache();
		BattleEntranceManager.Instance.addListener();
		
		// These handlers are subscribed before tryConnectToMain, so they are in place when the
		// connection's events arrive.
		ClientEventManagerMain.onReconnectRequired += onReconnectRequired;
		ClientEventManagerMain.onFullViewerInfo += onFullViewerInfo;
		
		SkyViewEventManager.onStartLoadingComplete += onStartLoadingComplete;
		ClientEventManagerMain.onServerInfosReceived += onServerInfosReceived;
		ClientEventManagerBattle.onNoConnectedBattleServers += onNoConnectedBattleServers;
		
		ServerConnector.init( Application.version );
		MyData.setUidFromMarketId();
		ServerConnector.tryConnectToMain();
	}
	
	
	void onNoConnectedBattleServers()
	{
		NetworkErrorProcessor.disconnectAll();
	}
	
	
	void onServerInfosReceived( List<ServerInfo> obtained_server_infos_list )
	{
		Managers.dlgManager().addDlgChooseServer( obtained_server_infos_list );
	}
	
	
	/// <summary>
	/// The main menu is set before the loading screen is unblocked and before any pending battle
	/// entry is attempted.
	/// </summary>
	void onStartLoadingComplete()
	{
		Dbg.log( "Starter.onStartLoadingComplete()" );
		
		Managers.charEditPanel().preLoad();
		Managers.scnManager().setViewScene( SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU );
		
		Managers.blockedGUI().unblockLoading();
		BattleEntranceManager.Instance.goToBattleIfNeed();
		SkyViewEventManager.onGameWasInitFromStarter.Invoke();
	}
	
	
	void onFullViewerInfo( HumanPerson p )
	{
		Dbg.log( "Starter.onFullViewerInfo()" );
		
		RunesForHeroesInfo.init();
		Managers.loaderManager().loadAssetsBundlesOnStart();
		if( MainModel.canChangeViewerNickName() )
		{
			Managers.dlgManager().addDlgEnterNickname();
		}
	}
	
	
	void onReconnectRequired()
	{
		Dbg.log( "Starter.onReconnectRequired()" );
		NetworkErrorProcessor.doFullReconnect();
	}
	
	
	void OnApplicationFocus( bool hasFocus )
	{
		// Passes the focus state on: true when focus is gained, false when it is lost.
		HOGNotifications.updateNotifications( hasFocus );
	}
	
	
	void OnApplicationQuit()
	{
		Dbg.log( "OnApplicationQuit()" );
		
		// Sockets are closed and time is torn down before the save is forced and notifications are
		// updated for leaving.
		QSockFactory.disconnectAll();
		MyTime.deInit();
		LocalSave.forceSave();
		HOGNotifications.updateNotifications( false );
	}
	
	
	public static void openStore()
	{
		string store_path = string.Empty;
		
		// Builds a market URL from the app's own identifier. The app then quits with kill_process
		// set to true.
		store_path = string.Format( "market://details?id={0}", Application.identifier );
		
		Dbg.logFormat( "NetworkErrorProcessor.openStore()   store_path {0}", store_path );
		Application.OpenURL( store_path );
		applicationQuit( true );
	}
	
	
	public static void applicationQuit( bool kill_process = false )
	{
		Application.Quit();
		
		// When true, the current process is killed right after Application.Quit is requested.
		if( kill_process )
		{
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
	}
}
