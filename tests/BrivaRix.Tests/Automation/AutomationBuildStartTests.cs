using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrivaRix.Tests.Automation
{
    /// <summary>
    /// The app started in its automation build as the README starts it: the host built with AutomationTestsBuild (into
    /// its own bin/automation and obj/automation, beside the tests' build) and run as its own process with an
    /// automation port; the commands are sent to the running app over HTTP.
    /// </summary>
    public class AutomationBuildStartTests
    {
        /// <summary>A locked game's icon: its click keeps the lobby on screen.</summary>
        private const string Icon = "searchQuery=//Other[@Id='Game27']//Button[@Id='IconButton']";

        [Fact]
        public async Task TheLobbysIconsAreSeenAndTouchedThroughTheRunningAppsAutomationApi()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BrivaRix.sln"))) root = Path.GetDirectoryName(root);
            var host = Path.Combine(root, "stubs", "AndroidHost");
            Assert.True(Run(out var buildLog, "build", host, "-c", "Debug", "-v", "q", "-nologo", "-nodeReuse:false",
                "-p:AutomationTestsBuild=true", "-p:BaseOutputPath=bin/automation/", "-p:BaseIntermediateOutputPath=obj/automation/") == 0, buildLog);

            var port = FreePort();
            var data = Path.Combine(Path.GetTempPath(), "BrivaRix-automation-" + Guid.NewGuid().ToString("N"));
            var log = new StringBuilder();
            using (var app = Start(log, Path.Combine(host, "bin", "automation", "Debug", "net10.0", "AndroidHost.dll"),
                       "--automation-port", port.ToString(), "--timeout", "120", "--data", data, "--login", "guest"))
            using (var client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}"), Timeout = TimeSpan.FromSeconds(10) })
            {
                try
                {
                    var icon = await WaitForIcon(client, app, log);
                    // Game42's icon stands in the contest and in the lower place of the first machine holder, where it
                    // was made before the holder took it (the contest comes once the contest service answers).
                    var moved = new JArray();
                    for (var clock = Stopwatch.StartNew(); clock.Elapsed < TimeSpan.FromSeconds(10) && moved.Count < 2; await Task.Delay(200))
                        moved = JArray.Parse(await client.GetStringAsync("/elements?searchQuery=//Other[@Id='Game42']//Button[@Id='IconButton']"));
                    var click = await client.PostAsync("/element/click?" + Icon, new StringContent(""));
                    var longClick = await client.PostAsync("/element/longClick?" + Icon, new StringContent(""));

                    Assert.True((bool) icon["visible"]);
                    Assert.True((bool) icon["touchable"]);
                    Assert.Equal(new[] {true, true}, moved.Select(m => (bool) m["visible"]));
                    Assert.Equal(HttpStatusCode.OK, click.StatusCode);
                    Assert.Equal(HttpStatusCode.OK, longClick.StatusCode);
                    // Each reached the lobby's GameClicked with the game's id.
                    for (var clock = Stopwatch.StartNew(); clock.Elapsed < TimeSpan.FromSeconds(10) && Clicks(log) < 2;) await Task.Delay(200);
                    Assert.Equal(2, Clicks(log));
                }
                finally
                {
                    app.Kill(true);
                    app.WaitForExit();
                    if (Directory.Exists(data)) Directory.Delete(data, true);
                }
            }
        }

        private static int Clicks(StringBuilder log)
        {
            lock (log) return Regex.Matches(log.ToString(), "LobbyStage: game 27 clicked").Count;
        }

        /// <summary>The locked game's icon button as the API reports it, once the lobby shows.</summary>
        private static async Task<JToken> WaitForIcon(HttpClient client, Process app, StringBuilder log)
        {
            for (var clock = Stopwatch.StartNew(); clock.Elapsed < TimeSpan.FromSeconds(90) && !app.HasExited; await Task.Delay(200))
            {
                try
                {
                    var found = JArray.Parse(await client.GetStringAsync("/elements?" + Icon));
                    if (found.Count == 1) return found[0];
                }
                catch (HttpRequestException)
                {
                }
            }
            throw new Xunit.Sdk.XunitException("the app never showed its lobby's icons:\n" + log);
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static Process Start(StringBuilder log, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var arg in args) start.ArgumentList.Add(arg);
            var process = Process.Start(start);
            DataReceivedEventHandler keep = (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.OutputDataReceived += keep;
            process.ErrorDataReceived += keep;
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private static int Run(out string output, params string[] args)
        {
            var log = new StringBuilder();
            using (var process = Start(log, args))
            {
                process.WaitForExit();
                output = log.ToString();
                return process.ExitCode;
            }
        }
    }
}
