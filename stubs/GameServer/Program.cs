// Stand-in for the game's server and patch server, on 127.0.0.1: GameServer [--port 17301] [--patch-port 17380] [--data data/table]
using System;
using System.IO;
using System.Threading;

static class Program
{
	static int Main(string[] args)
	{
		int port = 17301, patchPort = 17380;
		string data = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--patch-port") patchPort = int.Parse(args[i + 1]);
			else if (args[i] == "--data") data = args[i + 1];
			else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
		}
		// By default data/table is looked for from the working directory upwards.
		for (string dir = Directory.GetCurrentDirectory(); data == null && dir != null; dir = Path.GetDirectoryName(dir))
			if (Directory.Exists(Path.Combine(dir, "data", "table")))
				data = Path.Combine(dir, "data", "table");
		if (data == null)
		{
			Console.Error.WriteLine("data/table not found; pass --data");
			return 2;
		}
		new PatchServer(data).Start(patchPort);
		GameServer server = new GameServer(data);
		server.Start(port);
		Console.WriteLine("server on 127.0.0.1:{0}, patch on http://127.0.0.1:{1}/Patch/, data {2}", server.Port, patchPort, data);
		// Lines on a redirected stdin are the operator's (a terminal is left alone, so the server can run in the background);
		// when it ends, the server runs on.
		for (string line; Console.IsInputRedirected && (line = Console.ReadLine()) != null;)
			server.Operator(line);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
