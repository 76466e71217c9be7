// The example: the client libraries that no part of the app calls, each used as its caller would, against the
// stand-in server. Start the server, then the example:
//   dotnet run --project stubs/GameServer -- --port 8090
//   dotnet run --project examples/ClientLibraries -- --server http://127.0.0.1:8090/
// Each step prints its result; the example exits 1 when a step fails (2 on a wrong argument).
using System;
using System.Threading.Tasks;
using XLog;
using XLog.Targets;

namespace ClientLibraries
{
    public static class Program
    {
        private static readonly TimeSpan StepTimeout = TimeSpan.FromSeconds(30);

        public static async Task<int> Main(string[] args)
        {
            var at = Array.IndexOf(args, "--server");
            if (at < 0 || at + 1 >= args.Length || !Uri.TryCreate(args[at + 1], UriKind.Absolute, out var server))
            {
                Console.Error.WriteLine("usage: ClientLibraries --server http://127.0.0.1:PORT/");
                return 2;
            }

            // The libraries log through XLog (018, 035 and the web socket client); only warnings and errors are shown.
            var log = new LogConfig();
            log.AddTarget(LogLevel.Warn, LogLevel.Fatal, new ConsoleTarget(log.Formatter));
            LogManager.Init(log);

            var steps = new (string Name, Func<Uri, Task<string>> Run)[]
            {
                ("STOMP over web sockets (018 on 039/040)", StompMessengerStep.Run),
                ("Nucleus (025, 027's STOMP, 028's connector)", NucleusStep.Run),
                ("Remote resources (035)", RemoteResourcesStep.Run),
            };
            var failed = 0;
            foreach (var step in steps)
            {
                try
                {
                    Console.WriteLine($"{step.Name}: {await step.Run(server).WaitAsync(StepTimeout)}");
                }
                catch (Exception e)
                {
                    failed++;
                    var cause = e.GetBaseException() == e ? "" : $" ({e.GetBaseException().Message})";
                    Console.WriteLine($"{step.Name}: FAILED: {e.Message}{cause}");
                }
            }
            return failed == 0 ? 0 : 1;
        }
    }
}
