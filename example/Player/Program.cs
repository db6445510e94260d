// The example player: builds the first scene, starts the game from Starter and runs the commands of the
// script file named as the argument, else of standard input (see ScenePlayer).
//   dotnet run --project example/Player [-- SCRIPT]
using System;
using System.IO;

namespace Player
{
	static class Program
	{
		static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			ScenePlayer player = new ScenePlayer(Console.Out);
			player.BuildScene();
			string line;
			while ((line = input.ReadLine()) != null && player.Run(line)) { }
			player.Quit();
			return 0;
		}
	}
}
