// Stands in for the game's server: `dotnet run --project stubs/GameServer [-- --urls http://127.0.0.1:PORT]`.
using System;
using System.Threading;

public static class Program
{
	// the address: --urls, else the setting GAME_SERVER_URL (as the game reads it), else the game's default
	public static void Main(string[] args)
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--urls")
				url = args[i + 1];
		}
		if (string.IsNullOrEmpty(url))
			url = GameServer.DefaultUrl;

		using (GameServer server = new GameServer())
		{
			server.Start(url);
			Console.WriteLine("GameServer: listening on " + url + " (Ctrl+C to stop)");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
		}
	}
}
