// The game as the README runs it, through the real sockets: the game-server stand-in plays a scenario on
// 127.0.0.1 in the test, and the example player, in a process of its own (the game keeps its state in statics),
// builds the first scene, runs Starter and takes its commands from the test.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GameServer;
using Xunit;

public class PlayedGame : IDisposable{
	public readonly ScenarioServer server;
	readonly string data_path;
	readonly bool own_data;
	readonly Process player;

	// data_path: the player's data folder, to start again on the data of an earlier game (kept); a fresh one when null
	public PlayedGame( string scenario, string data_path = null ){
		this.data_path = data_path ?? Path.Combine( Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString( "N" ) );
		own_data = data_path == null;
		server = new ScenarioServer( Path.Combine( AppContext.BaseDirectory, scenario ), TextWriter.Null );
		server.Start();
		ProcessStartInfo start = new ProcessStartInfo( Environment.GetEnvironmentVariable( "DOTNET_HOST_PATH" ) ?? "dotnet" ){
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		start.ArgumentList.Add( "exec" );
		start.ArgumentList.Add( Path.Combine( AppContext.BaseDirectory, "Player.dll" ) );
		start.Environment[ "GAME_SERVER_HOST" ] = "127.0.0.1";	// every server address at this machine
		start.Environment[ "UNITY_DATA_PATH" ] = this.data_path;	// a first start, unless data_path is given
		player = Process.Start( start );
		player.ErrorDataReceived += ( sender, e ) => { if( e.Data != null ){ lock( errors ){ errors.Append( e.Data ).Append( '\n' ); } } };
		player.BeginErrorReadLine();
	}

	// what the player printed on stderr: the exceptions the game threw
	public readonly StringBuilder errors = new StringBuilder();

	public void Dispose(){
		player.StandardInput.WriteLine( "quit" );
		if( !player.WaitForExit( 10000 ) ){ player.Kill(); }
		server.Stop();
		if( own_data ){
			try{ Directory.Delete( data_path, true ); }catch( IOException ){}
		}
	}

	// The start, as a new player takes it: the language (the system's, English), the one server, then the main
	// menu's scenery loaded, nothing loading or waiting for the server.
	public void toMainMenu(){
		clickWhenShown( "DialogsCont/DLGPrepareSettingLit/btn_ok" );
		chooseServer();
		waitFor( () => tree( "Managers/mainMenuCont3d" ).Contains( "MainMenuSceneryUI" ) && !tree( "Managers/loadingCont" ).Contains( "TextLoading" ) );
	}

	// The one server of the list, once its level page has answered (the game then recommends it), and "OK".
	public void chooseServer(){
		const string ROW = "DialogsCont/DLGChooseServer/ContentDlg/Content/ScrollContent/contentContainer/CHOOSE_SERVER(Clone)";
		waitFor( () => tree( ROW ).Contains( "GlowRecommended" ) );
		Assert.Equal( "", run( "click " + ROW ) );
		clickWhenShown( "DialogsCont/DLGChooseServer/btn_ok" );
	}

	// the up panel's fast menu opened, and its button tapped (brigade_pass_btn, runes_pass_btn, ...)
	public void fastMenu( string button ){
		Assert.Equal( "", run( "click Managers/upCont/upContButtonFastMenu" ) );
		Assert.Equal( "", run( "click Managers/upCont/upContButtonFastMenu/fast_menu_content/FastMenu/" + button ) );
	}

	public void clickWhenShown( string path ){
		waitFor( () => tree( path ).Length > 0 );
		Assert.Equal( "", run( "click " + path ) );
	}

	// Steps the game (in step with the clock: the servers answer in real time) until the condition holds.
	public void waitFor( Func<bool> condition, float timeout_seconds = 30f ){
		for( float waited = 0f; !condition(); waited += 0.1f ){
			Assert.True( waited < timeout_seconds, "timed out; the dialogs:\n" + tree( "DialogsCont" ) + "\nerrors:\n" + errors );
			run( "step 0.1" );
		}
	}

	public string tree( string path ){
		return run( "tree " + path );
	}

	// What the player prints for one command (it echoes each command as "> command").
	public string run( string command ){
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

	// Once the battle has begun (the game ready on the battle server, nothing loading): its menu, "end".
	public void endBattleFromMenu(){
		waitFor( () => server.ReceivedCommands().Exists( c => c.server == "battle" && c.id == 502 ) && !tree( "Managers/loadingCont" ).Contains( "TextLoading" ) );
		clickWhenShown( "Managers/battleCont/BattlePanelUI/ContentBtn/BtnMenuBattle" );
		clickWhenShown( "DialogsCont/DLGBattleMenuLit/btn_ok" );
	}
}
