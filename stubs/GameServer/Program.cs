// Starts the stand-in for the game's servers with a scenario file:
//   GameServer SCENARIO [PORT_OFFSET]
// It plays the scenario on 127.0.0.1 (PORT_OFFSET, default 0, is added to every port the scenario
// names) and prints what the clients send, until the process is ended (Ctrl+C).
using System;
using System.Threading;

namespace GameServer{
	static class Program{
		static int Main( string[] args ){
			int port_offset = 0;
			if( args.Length < 1 || ( args.Length > 1 && !int.TryParse( args[ 1 ], out port_offset ) ) ){
				Console.Error.WriteLine( "usage: GameServer SCENARIO [PORT_OFFSET]" );
				return 2;
			}
			var server = new ScenarioServer( args[ 0 ], port_offset );
			server.Start();
			Thread.Sleep( Timeout.Infinite );
			return 0;
		}
	}
}
