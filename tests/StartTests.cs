// The game's start through the real sockets: the game-server stand-in plays new_player.scenario on 127.0.0.1
// and the example player's scene runs Starter, as the README's two commands do, in this process.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

public class StartTests{

	// The settings of the test process, before any test reads them (persistentDataPath is read once):
	// every server address at this machine, and the player's data in a fresh folder.
	[ ModuleInitializer ]
	internal static void settings(){
		string data_path = Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "UNITY_DATA_PATH", data_path );
		Environment.SetEnvironmentVariable( "GAME_SERVER_HOST", "127.0.0.1" );
		AppDomain.CurrentDomain.ProcessExit += ( sender, e ) => { try{ Directory.Delete( data_path, true ); }catch( IOException ){} };
	}

	readonly ScenePlayer player = new ScenePlayer( TextWriter.Null );

	[ Fact ]
	public void newPlayerGetsFromStarterToTheMainMenu(){
		ScenarioServer server = new ScenarioServer( Path.Combine( AppContext.BaseDirectory, "new_player.scenario" ), 0, TextWriter.Null );
		server.Start();
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();	// a first start
		try{
			player.BuildScene();
			clickWhenShown( "DialogsCont/DLGPrepareSettingLit/btn_ok" );	// the language: the system's, English
			clickWhenShown( "DialogsCont/DLGChooseServer/ContentDlg/Content/ScrollContent/contentContainer/CHOOSE_SERVER(Clone)" );	// the one server
			clickWhenShown( "DialogsCont/DLGChooseServer/btn_ok" );

			UpPanelUI up_panel = Managers.upPanel();
			// the main menu, not blocked (loading, or waiting for the server), the money counted up
			waitFor( () => Managers.scnManager().view_location == SceneLocationId.LOC_MAINMENU && !Managers.blockedGUI().isBlocked
				&& up_panel.txt_money_gold.text == "12345" );
			Assert.True( Managers.scnManager().mainMenuCont.activeInHierarchy );
			Assert.Null( ScenePlayer.Find( "DialogsCont/DLGErrorLit" ) );
			Assert.True( up_panel.gameObject.activeInHierarchy );
			Assert.Equal( "Hero", up_panel.txt_nick_name.text );
			Assert.Equal( "12345", up_panel.txt_money_gold.text );
			Assert.Equal( "67", up_panel.txt_money_crystal.text );
			Assert.Equal( "7", up_panel.GetComponentInChildren<LevelInfoUI>().GetComponentInChildren<tk2dTextMesh>().text );

			var received = server.ReceivedCommands();
			Assert.Contains( received, c => c.server == "mind" && c.id == 1 );	// the mind handshake
			Assert.Contains( received, c => c.server == "main" && c.id == 1 );	// the main-server handshake
		}finally{
			player.Quit();
			server.Stop();
			EngineLoop.Reset();
		}
	}

	void clickWhenShown( string path ){
		waitFor( () => ScenePlayer.Find( path ) != null );
		Assert.True( player.Run( "click " + path ) );
	}

	// Runs the frame loop (in step with the clock: the servers answer in real time) until the condition holds.
	void waitFor( Func<bool> condition, float timeout_seconds = 30f ){
		for( float waited = 0f; !condition(); waited += 0.1f ){
			Assert.True( waited < timeout_seconds, "timed out; the dialogs:\n" + ScenePlayer.Tree( "DialogsCont" ) );
			player.Step( 0.1f );
		}
	}
}
