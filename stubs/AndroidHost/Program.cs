// The start of the app on this machine, in Android's place: `dotnet run --project stubs/AndroidHost`. It starts the
// stand-in of the game's servers on 127.0.0.1 (or uses the one given), writes the app's settings pointing at it,
// launches the app's launcher activity, runs the frame loop until the lobby shows, then closes the app.
using System;
using System.IO;
using System.Reflection;
using GameServer;

namespace AndroidHost
{
    public static class Program
    {
        private const string Usage = "usage: AndroidHost [--server URL | --port N] [--data DIR] [--timeout SECONDS]";

        public static int Main(string[] args)
        {
            string server = null, dataDir = null;
            int port = 0, timeout = 120;
            for (var i = 0; i < args.Length; i++)
            {
                var value = i + 1 < args.Length ? args[i + 1] : null;
                var known = value != null && (args[i] == "--server" ? (server = value) != null
                    : args[i] == "--data" ? (dataDir = value) != null
                    : args[i] == "--port" ? int.TryParse(value, out port)
                    : args[i] == "--timeout" && int.TryParse(value, out timeout));
                if (!known)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                i++;
            }

            var ownData = dataDir == null;
            dataDir = Path.GetFullPath(dataDir ?? Path.Combine(Path.GetTempPath(), "BrivaRix-" + Guid.NewGuid().ToString("N")));
            try
            {
                return Run(server, port, dataDir, TimeSpan.FromSeconds(timeout));
            }
            finally
            {
                if (ownData) Directory.Delete(dataDir, true);
            }
        }

        private static int Run(string server, int port, string dataDir, TimeSpan timeout)
        {
            var gameDir = AndroidDevice.UseDataDir(dataDir);
            Log($"app data in {dataDir}, game folder {gameDir}");

            using (var gameServer = server == null ? new LoopbackGameServer(port) : null)
            {
                gameServer?.Start();
                var address = server ?? gameServer.Address;
                Log($"settings written to {AppSettings.Write(gameDir, address)}, servers at {address}");

                var device = new AndroidDevice(Assembly.Load(new AssemblyName("BrivaRix")), Log);
                try
                {
                    device.Launch();
                    Log("running the frame loop until the lobby shows");
                    if (!device.RunFrames(() => Lobby.IsShown(device.Activity), timeout))
                    {
                        Log($"the lobby did not show within {timeout.TotalSeconds:0} s");
                        return 1;
                    }
                    Log("the lobby is shown");
                    device.Close();
                }
                catch (Exception e)
                {
                    Log("the app crashed: " + e);
                    return 1;
                }
            }
            Log("the app ended");
            return 0;
        }

        private static void Log(string message)
        {
            Console.WriteLine("AndroidHost: " + message);
        }
    }
}
