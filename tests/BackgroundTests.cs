// The game's background jobs: the asset bundles from the bundle servers, the statistics posts and the log lines
// (through the start, see PlayedGame); the editor's tools: the cheat panels (the example player playing the editor's
// inspector) and the lang-xml tools (the LangXml example's entry, on a copy of the string tables).
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

public class BackgroundTests{
	[ Fact ]
	public void bundlesStatisticsAndLogLinesReachTheirServers(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();	// the main menu's scenery, from its bundle
		game.waitFor( () => game.server.ReceivedRequests().Any( r => r.Contains( "UpdatedInfoManager" ) ) );

		var requests = game.server.ReceivedRequests();
		string bundles = "[web:80] GET /HoG/dev/HD/Android/ETC2/";
		Assert.Contains( bundles + "versions.meta -> 200 OK", requests );
		Assert.Contains( bundles + "Scene/Main_Castle.unity3d -> 200 OK", requests );
		Assert.Contains( "[web:80] POST /stat/query.php?app_id=1&user_id=0&act=applicationLoaded -> 200 OK", requests );
		Assert.Contains( requests, r => r.StartsWith( "[logs:20600] <- " ) && r.EndsWith( "Starter.Start()  version 1.0.0" ) );
		Assert.Equal( "", game.errors.ToString() );
	}

	// a bundle not in the cache and a statistics post while their server takes the requests and does not answer: the
	// game goes on, the bundle's size and the post are sent aside
	[ Fact ]
	public void webServerThatDoesNotAnswerLeavesTheGameRunning(){
		Game.reset();
		TcpListener silent = new TcpListener( IPAddress.Loopback, 80 );
		silent.Start();
		try{
			IEnumerator loading = LoadBundleAsync.loadBundleAsync( UrlRouter.serverList[ 0 ] + "dev/Scene/Silent.unity3d", null );
			Stopwatch clock = Stopwatch.StartNew();
			loading.MoveNext();
			MyStatistics.trackEvent( StatisticsId.chestOpened );
			Assert.True( clock.ElapsedMilliseconds < 2000, clock.ElapsedMilliseconds + " ms" );
		}finally{
			silent.Stop();
			LoadBundleAsync.disconnectAll();
		}
	}

	[ Fact ]
	public void cheatPanelsSendTheirCheatsAndTheServersAnswerShows(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		game.run( "inspect Managers/CheatCodes CheatCodes.msg cheat_add_vip_points 0 50" );
		game.run( "press Managers/CheatCodes onSendCheats" );
		game.waitFor( () => game.tree( "Managers/upCont/VipLevelUI" ).Contains( "VipTitle \"VIP 4\"" ) );	// THE_VIP
		game.run( "inspect Managers/CheatCodes CheatCodesForMe.cheat_type CHEAT_SET_DARK_ENERGY_TO_MAX" );
		game.run( "press Managers/CheatCodes sendCheats" );
		game.waitFor( () => game.server.ReceivedCommands().Count( c => c.id == 190 ) == 2 );

		var cheats = game.server.ReceivedCommands().Where( c => c.id == 190 ).Select( c => c.payload ).ToList();
		Assert.Equal( new byte[]{ 29, 0, 0, 0, 0, 0, 0, 0, 0, 50, 0, 0, 0, 255, 255, 255, 255 }, cheats[ 0 ] );	// CHEAT_ADD_VIP_POINTS 0 50 -1
		Assert.Equal( ( byte )CheatId.CHEAT_SET_DARK_ENERGY_TO_MAX, cheats[ 1 ][ 0 ] );
		Assert.Equal( "CheatCodes.cheat_history = cheatsetdarkenergytomax 0 0 -1\ncheataddvippoints 0 50 -1\n\n", game.run( "inspect Managers/CheatCodes CheatCodes.cheat_history" ) );
		Assert.Equal( "", game.errors.ToString() );
	}

	[ Fact ]
	public void langXmlToolsTakeATranslationFromTheStringTablesBack(){
		string project = Path.Combine( Path.GetTempPath(), "langxml-" + Guid.NewGuid().ToString( "N" ) );
		try{
			ProcessStartInfo start = new ProcessStartInfo( Environment.GetEnvironmentVariable( "DOTNET_HOST_PATH" ) ?? "dotnet" ){
				RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			};
			start.ArgumentList.Add( "exec" );
			start.ArgumentList.Add( Path.Combine( AppContext.BaseDirectory, "LangXml.dll" ) );
			start.ArgumentList.Add( project );
			start.Environment[ "GAME_SERVER_HOST" ] = "127.0.0.1";
			using Process tools = Process.Start( start );
			System.Text.StringBuilder errors = new System.Text.StringBuilder();
			tools.ErrorDataReceived += ( sender, e ) => { if( e.Data != null ){ lock( errors ){ errors.Append( e.Data ).Append( '\n' ); } } };
			tools.BeginErrorReadLine();
			string printed = tools.StandardOutput.ReadToEnd();
			Assert.True( tools.WaitForExit( 60000 ) );
			Assert.Equal( 0, tools.ExitCode );
			Assert.Equal( "", errors.ToString() );

			// the texts sent to the translator: Russian to translate; the translation back in the game's xml
			Assert.Contains( "<RU>Настройки</RU>\n  <EN>Settings</EN>", printed.Replace( "\r", "" ) );
			XElement sent = XDocument.Load( Path.Combine( project, "Commit", "EN", "Settings.xml" ) ).Root.Element( "new_strings" );
			Assert.Equal( 41, sent.Elements().Count() );
			foreach( string folder in new[]{ "Resources/Localization", "DevLocalization" } ){
				XElement field = XDocument.Load( Path.Combine( project, "Assets", folder, "Settings.xml" ) ).Descendants( "field" ).First( f => f.Value == "DLG_SETTING_TITLE" ).Parent;
				Assert.Equal( "Settings", field.Element( "EN" ).Value );
				Assert.Equal( "Настройки", field.Element( "DE" ).Value );	// not translated: the Russian default
			}
		}finally{
			try{ Directory.Delete( project, true ); }catch( IOException ){}
		}
	}
}
