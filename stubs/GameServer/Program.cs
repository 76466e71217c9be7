// Stand-in for the game's servers, started on its own: `dotnet run --project stubs/GameServer -- [--port N]`
// serves on 127.0.0.1 (a free port unless given) until Enter or Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = 0;
            var at = Array.IndexOf(args, "--port");
            if (at >= 0 && (at + 1 >= args.Length || !int.TryParse(args[at + 1], out port)))
            {
                Console.Error.WriteLine("usage: GameServer [--port N]");
                return 2;
            }

            using (var server = new LoopbackGameServer(port))
            using (var stop = new ManualResetEventSlim())
            {
                server.Start();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                if (!Console.IsInputRedirected)
                    new Thread(() => { Console.ReadLine(); stop.Set(); }) { IsBackground = true }.Start();
                stop.Wait();
            }
            return 0;
        }
    }
}
