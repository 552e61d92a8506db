// Stands in for the game's server: the console entry that starts the HTTP stand-in on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (args.Length > 0) setting = args[0];
			int port = string.IsNullOrEmpty(setting) ? 8080 : int.Parse(setting);
			Server server = Server.Start(port);
			Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + server.Port + "/");
			var done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
		}
	}
}
