// The app's process on this machine: the launcher activity launched, the frame loop run until the lobby shows (or,
// handed an automation port, until the timeout while the app serves, the user's back key read from the input), then
// the activity closed, each stage logged.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

namespace AndroidHost
{
    public static class AppProcess
    {
        public const string LobbyShown = "the lobby is shown";
        public const string Destroying = "destroying the activity";
        public const string Crashed = "the app crashed";
        public const string BackKey = "back";

        public static int Run(TimeSpan timeout, int automationPort, string login)
        {
            var device = new AndroidDevice(Assembly.Load(new AssemblyName("BrivaRix")), Log) { Login = login };
            try
            {
                Log($"game folder {Environment.GetFolderPath(Environment.SpecialFolder.Personal)}");
                device.Launch(automationPort);
                if (automationPort != 0)
                {
                    Log($"running the frame loop until the timeout; the automation build serves on 127.0.0.1:{automationPort}; " +
                        $"a line \"{BackKey}\" on the input presses the back key");
                    var keys = ReadKeys();
                    device.RunFrames(() =>
                    {
                        while (keys.TryDequeue(out var key))
                            if (key == BackKey) device.PressBack();
                        return false;
                    }, timeout);
                    device.Close();
                    Log("the app ended");
                    return 0;
                }
                Log("running the frame loop until the lobby shows");
                var shown = device.RunFrames(() => Lobby.IsShown(device.Activity), timeout);
                Log(shown ? LobbyShown : $"the lobby did not show within {timeout.TotalSeconds:0} s");
                device.Close();
                if (!shown) return 1;
            }
            catch (Exception e)
            {
                Log(Crashed + ": " + e);
                return 1;
            }
            Log("the app ended");
            return 0;
        }

        /// <summary>The lines of the process's input, as the user's key presses, read as they come.</summary>
        private static ConcurrentQueue<string> ReadKeys()
        {
            var keys = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) keys.Enqueue(line.Trim());
            }) { IsBackground = true }.Start();
            return keys;
        }

        private static void Log(string message)
        {
            Console.WriteLine("AndroidHost[app]: " + message);
        }
    }
}
