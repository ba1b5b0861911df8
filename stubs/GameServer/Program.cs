// Stand-in for the game's server (not the real server): the console entry point; starts GameServer on the port given as the first argument (default 8080) and serves until Ctrl+C or SIGTERM.
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080;
			if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 0 || port > 65535))
			{
				Console.Error.WriteLine("usage: GameServer [port]   (default 8080)");
				return 2;
			}
			GameServer server = new GameServer(port);
			server.Log = line => Console.WriteLine(line);
			try
			{
				server.Start();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("cannot listen on port " + port + ": " + e.Message);
				return 1;
			}
			Console.WriteLine("listening on " + server.BaseUrl);
			Console.Out.Flush();

			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				done.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => done.Set();
			done.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
