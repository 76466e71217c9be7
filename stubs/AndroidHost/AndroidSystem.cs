// Plays Android's system side: installs the app (its data folder and settings), starts the app's process with that
// folder as its home, hands it the user's input (the keys), shows its log and tells whether it came to the lobby and ended cleanly. On Android the app
// ends its own process when its activity is destroyed (KillApp), so the app's process is its own, not the host's.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Monosyne.Platform.Android;

namespace AndroidHost
{
    public class AndroidSystem
    {
        /// <summary>How a process ends when it kills itself (SIGKILL), as the app does once its activity is destroyed.</summary>
        private const int KilledExitCode = 128 + 9;

        private readonly Action<string> _log;

        public AndroidSystem(Action<string> log)
        {
            _log = log;
        }

        /// <summary>
        /// The app's data folder as .NET sees it under that home: the personal folder (the app's files, its game
        /// folder) is Documents, the application data folder (its key-value storage) .config. Writes the settings.
        /// </summary>
        public string Install(string dataDir, string serverAddress)
        {
            var gameDir = Path.Combine(dataDir, "Documents");
            Directory.CreateDirectory(Path.Combine(dataDir, ".config"));
            _log($"app installed in {dataDir}; settings written to {AppSettings.Write(gameDir, serverAddress)}, servers at {serverAddress}");
            return gameDir;
        }

        /// <summary>Runs the app's process until it ends; true when it showed the lobby (or, handed an automation
        /// port, served until the timeout) and ended cleanly.</summary>
        public bool RunApp(string dataDir, TimeSpan timeout, int automationPort, string login)
        {
            var start = new ProcessStartInfo(Environment.ProcessPath) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            if (Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet")
                start.ArgumentList.Add(typeof(AndroidSystem).Assembly.Location);
            foreach (var arg in new[] { "--app", "--timeout", ((int) timeout.TotalSeconds).ToString(), "--login", login })
                start.ArgumentList.Add(arg);
            if (automationPort != 0)
            {
                start.ArgumentList.Add("--automation-port");
                start.ArgumentList.Add(automationPort.ToString());
            }
            // The app's content packages (game{id}_common, ...) are the folders of its assets, as on the device.
            start.WorkingDirectory = new AndroidPlatformOptions().AssetsDirectory;
            start.Environment["HOME"] = dataDir;
            start.Environment["XDG_CONFIG_HOME"] = Path.Combine(dataDir, ".config");

            bool lobbyShown = false, destroying = false, crashed = false;
            using (var app = Process.Start(start))
            {
                _log($"app process {app.Id} started");
                app.OutputDataReceived += (s, e) =>
                {
                    if (e.Data == null) return;
                    Console.WriteLine(e.Data);
                    lobbyShown |= e.Data.EndsWith(AppProcess.LobbyShown);
                    destroying |= e.Data.EndsWith(AppProcess.Destroying);
                    crashed |= e.Data.Contains(AppProcess.Crashed);
                };
                app.BeginOutputReadLine();
                // The user's keys: the host's input goes on to the app's.
                new Thread(() =>
                {
                    string line;
                    try
                    {
                        while ((line = Console.In.ReadLine()) != null) app.StandardInput.WriteLine(line);
                    }
                    catch (IOException)
                    {
                        // The app has ended.
                    }
                }) { IsBackground = true }.Start();
                if (!app.WaitForExit(timeout + TimeSpan.FromSeconds(30)))
                {
                    _log($"app process {app.Id} did not end; killing it");
                    app.Kill();
                    return false;
                }
                app.WaitForExit();
                _log($"app process {app.Id} ended with exit code {app.ExitCode}");
                return (lobbyShown || automationPort != 0) && destroying && !crashed && (app.ExitCode == 0 || app.ExitCode == KilledExitCode);
            }
        }
    }
}
