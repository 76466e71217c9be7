// The start of the app on this machine, in Android's place: `dotnet run --project stubs/AndroidHost`. It starts the
// stand-in of the game's servers on 127.0.0.1 (or uses the one given), installs the app with settings pointing at
// it, runs the app's process (the launcher activity, the frame loop until the lobby shows, then the activity closed)
// and exits 0 when the app came to the lobby and ended cleanly. With --automation-port N the launch intent hands the
// app that port, where its automation build serves the automation API on 127.0.0.1; the app then runs until the
// timeout or until the host is stopped, and a line "back" on the host's input presses Android's back key. When the
// app's login screen asks, the user answers it with --login's kind: guest by default, none with an automation port
// (the automation client answers).
using System;
using System.IO;
using GameServer;

namespace AndroidHost
{
    public static class Program
    {
        private const string Usage = "usage: AndroidHost [--server URL | --port N] [--data DIR] [--timeout SECONDS] [--automation-port N] [--login guest|facebook|oneconnect|none]";

        public static int Main(string[] args)
        {
            string server = null, dataDir = null, login = null;
            int port = 0, timeout = 120, automationPort = 0;
            var app = false;
            for (var i = 0; i < args.Length; i++)
            {
                var option = args[i];
                if (option == "--app")
                {
                    app = true;
                    continue;
                }
                var value = ++i < args.Length ? args[i] : null;
                var known = value != null && (option == "--server" ? (server = value) != null
                    : option == "--data" ? (dataDir = value) != null
                    : option == "--port" ? int.TryParse(value, out port)
                    : option == "--automation-port" ? int.TryParse(value, out automationPort)
                    : option == "--login" ? (value == "none" || LoginPrompt.Buttons.ContainsKey(value)) && (login = value) != null
                    : option == "--timeout" && int.TryParse(value, out timeout));
                if (!known)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }

            login ??= automationPort != 0 ? "none" : "guest";
            if (app) return AppProcess.Run(TimeSpan.FromSeconds(timeout), automationPort, login == "none" ? null : login);

            var ownData = dataDir == null;
            dataDir = Path.GetFullPath(dataDir ?? Path.Combine(Path.GetTempPath(), "BrivaRix-" + Guid.NewGuid().ToString("N")));
            try
            {
                return Run(server, port, dataDir, TimeSpan.FromSeconds(timeout), automationPort, login);
            }
            finally
            {
                if (ownData) Directory.Delete(dataDir, true);
            }
        }

        private static int Run(string server, int port, string dataDir, TimeSpan timeout, int automationPort, string login)
        {
            var system = new AndroidSystem(Log);
            using (var gameServer = server == null ? new LoopbackGameServer(port) : null)
            {
                gameServer?.Start();
                system.Install(dataDir, server ?? gameServer.Address);
                var clean = system.RunApp(dataDir, timeout, automationPort, login);
                var stage = automationPort != 0 ? "run until the timeout" : "come to the lobby";
                Log((clean ? "the app did " : "the app did not ") + stage + " and end cleanly");
                return clean ? 0 : 1;
            }
        }

        private static void Log(string message)
        {
            Console.WriteLine("AndroidHost: " + message);
        }
    }
}
