// The game's start through the real sockets, as the README's two commands run it: the game-server stand-in
// plays new_player.scenario on 127.0.0.1, and the example player, in a process of its own (the game keeps
// its state in statics), builds the first scene, runs Starter and takes its commands from this test.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GameServer;
using Xunit;

public class StartTests : IDisposable{
	readonly ScenarioServer server = new ScenarioServer( Path.Combine( AppContext.BaseDirectory, "new_player.scenario" ), 0, TextWriter.Null );
	readonly string data_path = Path.Combine( Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString( "N" ) );
	readonly Process player;

	public StartTests(){
		server.Start();
		ProcessStartInfo start = new ProcessStartInfo( Environment.GetEnvironmentVariable( "DOTNET_HOST_PATH" ) ?? "dotnet" ){
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		start.ArgumentList.Add( "exec" );
		start.ArgumentList.Add( Path.Combine( AppContext.BaseDirectory, "Player.dll" ) );
		start.Environment[ "GAME_SERVER_HOST" ] = "127.0.0.1";	// every server address at this machine
		start.Environment[ "UNITY_DATA_PATH" ] = data_path;	// a first start
		player = Process.Start( start );
		player.ErrorDataReceived += ( sender, e ) => {};
		player.BeginErrorReadLine();
	}

	public void Dispose(){
		player.StandardInput.WriteLine( "quit" );
		if( !player.WaitForExit( 10000 ) ){ player.Kill(); }
		server.Stop();
		try{ Directory.Delete( data_path, true ); }catch( IOException ){}
	}

	[ Fact ]
	public void newPlayerGetsFromStarterToTheMainMenu(){
		clickWhenShown( "DialogsCont/DLGPrepareSettingLit/btn_ok" );	// the language: the system's, English
		clickWhenShown( "DialogsCont/DLGChooseServer/ContentDlg/Content/ScrollContent/contentContainer/CHOOSE_SERVER(Clone)" );	// the one server
		clickWhenShown( "DialogsCont/DLGChooseServer/btn_ok" );

		// the main menu's scenery loaded, nothing loading or waiting for the server, the money counted up
		waitFor( () => tree( "Managers/mainMenuCont3d" ).Contains( "MainMenuSceneryUI" ) && !tree( "Managers/loadingCont" ).Contains( "TextLoading" )
			&& tree( "Managers/upCont" ).Contains( "txt_money_gold \"12345\"" ) );
		string up_panel = tree( "Managers/upCont" );
		Assert.Contains( "txt_nick_name \"Hero\"", up_panel );
		Assert.Contains( "txt_money_crystal \"67\"", up_panel );
		Assert.Contains( "LevelInfoUI\n    tk2dTextMesh \"7\"", up_panel );
		Assert.Equal( "DialogsCont\n", tree( "DialogsCont" ) );	// no error dialog

		var received = server.ReceivedCommands();
		Assert.Contains( received, c => c.server == "mind" && c.id == 1 );	// the mind handshake
		Assert.Contains( received, c => c.server == "main" && c.id == 1 );	// the main-server handshake
	}

	void clickWhenShown( string path ){
		waitFor( () => tree( path ).Length > 0 );
		Assert.Equal( "", run( "click " + path ) );
	}

	// Steps the game (in step with the clock: the servers answer in real time) until the condition holds.
	void waitFor( Func<bool> condition, float timeout_seconds = 30f ){
		for( float waited = 0f; !condition(); waited += 0.1f ){
			Assert.True( waited < timeout_seconds, "timed out; the dialogs:\n" + tree( "DialogsCont" ) );
			run( "step 0.1" );
		}
	}

	string tree( string path ){
		return run( "tree " + path );
	}

	// What the player prints for one command (it echoes each command as "> command").
	string run( string command ){
		player.StandardInput.WriteLine( command );
		player.StandardInput.WriteLine( "step 0" );
		StringBuilder printed = new StringBuilder();
		string line = player.StandardOutput.ReadLine();
		Assert.Equal( "> " + command, line );
		while( ( line = player.StandardOutput.ReadLine() ) != "> step 0" ){
			Assert.NotNull( line );
			printed.Append( line ).Append( '\n' );
		}
		return printed.ToString();
	}
}
