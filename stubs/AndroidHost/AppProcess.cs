// The app's process on this machine: the launcher activity launched, the frame loop run until the lobby shows (or,
// handed an automation port, until the timeout while the app serves), then the activity closed, each stage logged.
using System;
using System.Reflection;

namespace AndroidHost
{
    public static class AppProcess
    {
        public const string LobbyShown = "the lobby is shown";
        public const string Destroying = "destroying the activity";
        public const string Crashed = "the app crashed";

        public static int Run(TimeSpan timeout, int automationPort, string login)
        {
            var device = new AndroidDevice(Assembly.Load(new AssemblyName("BrivaRix")), Log) { Login = login };
            try
            {
                Log($"game folder {Environment.GetFolderPath(Environment.SpecialFolder.Personal)}");
                device.Launch(automationPort);
                if (automationPort != 0)
                {
                    Log($"running the frame loop until the timeout; the automation build serves on 127.0.0.1:{automationPort}");
                    device.RunFrames(() => false, timeout);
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

        private static void Log(string message)
        {
            Console.WriteLine("AndroidHost[app]: " + message);
        }
    }
}
