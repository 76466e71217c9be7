using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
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
        [Fact]
        public async Task TheRunningAppServesItsSceneAtThePortItIsHanded()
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
                       "--automation-port", port.ToString(), "--timeout", "120", "--data", data))
            using (var client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}"), Timeout = TimeSpan.FromSeconds(10) })
            {
                try
                {
                    var tree = await WaitForTree(client, app, log);
                    // No part shows a login or lobby stage yet: the scene is the game's root, which has no touch area.
                    var click = await client.PostAsync("/element/click?searchQuery=/", new StringContent(""));

                    Assert.Equal("Game", (string) tree["type"]);
                    Assert.IsType<JArray>(tree["children"]);
                    Assert.Equal(HttpStatusCode.InternalServerError, click.StatusCode);
                    Assert.Contains("touch area is empty", await click.Content.ReadAsStringAsync());
                }
                finally
                {
                    app.Kill(true);
                    app.WaitForExit();
                    if (Directory.Exists(data)) Directory.Delete(data, true);
                }
            }
        }

        private static async Task<JToken> WaitForTree(HttpClient client, Process app, StringBuilder log)
        {
            for (var clock = Stopwatch.StartNew(); clock.Elapsed < TimeSpan.FromSeconds(90) && !app.HasExited; await Task.Delay(200))
            {
                try
                {
                    return JToken.Parse(await client.GetStringAsync("/elements-tree"));
                }
                catch (HttpRequestException)
                {
                }
            }
            throw new Xunit.Sdk.XunitException("the app never served its elements tree:\n" + log);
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
