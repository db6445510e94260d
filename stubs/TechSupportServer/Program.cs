// Starts the small working replacement of the PHP ticket server that the tech-support client talks to:
//   TechSupportServer PORT MASTER_PASSWORD
// It listens on 127.0.0.1:PORT until the process is ended (Ctrl+C); supporters register
// with MASTER_PASSWORD (the one the client sends in register.php).
using System;
using System.Threading;

namespace TechSupportServer{
	static class Program{
		static int Main( string[] args ){
			int port;
			if( args.Length < 2 || !int.TryParse( args[ 0 ], out port ) ){
				Console.Error.WriteLine( "usage: TechSupportServer PORT MASTER_PASSWORD" );
				return 2;
			}
			var server = new TicketServer( port, args[ 1 ] );
			server.Start();
			Console.WriteLine( "ticket server listening on http://127.0.0.1:{0}/", server.Port );
			Thread.Sleep( Timeout.Infinite );
			return 0;
		}
	}
}
