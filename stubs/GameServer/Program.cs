// Starts the stand-in for the game's servers with a scenario file:
//   GameServer SCENARIO
// It plays the scenario on 127.0.0.1 at the ports it names and prints what the clients send, until the
// process is ended (Ctrl+C).
using System;
using System.Threading;

namespace GameServer{
	static class Program{
		static int Main( string[] args ){
			if( args.Length != 1 ){
				Console.Error.WriteLine( "usage: GameServer SCENARIO" );
				return 2;
			}
			var server = new ScenarioServer( args[ 0 ] );
			server.Start();
			Thread.Sleep( Timeout.Infinite );
			return 0;
		}
	}
}
