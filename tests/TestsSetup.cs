// The game keeps its state in statics (GlobalCache, models, the Unity stand-in's frame loop):
// the tests run one at a time, with the settings of the test process set before any test reads them
// (persistentDataPath is read once): every server address at this machine, the player's data in a fresh folder.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[ assembly: CollectionBehavior( DisableTestParallelization = true ) ]

static class TestsSetup{
	[ ModuleInitializer ]
	internal static void settings(){
		string data_path = Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "UNITY_DATA_PATH", data_path );
		Environment.SetEnvironmentVariable( "GAME_SERVER_HOST", "127.0.0.1" );
		AppDomain.CurrentDomain.ProcessExit += ( sender, e ) => { try{ Directory.Delete( data_path, true ); }catch( IOException ){} };
	}
}
