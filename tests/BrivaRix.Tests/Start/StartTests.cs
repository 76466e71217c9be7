/*
 * Starts AndroidHost.dll as a child dotnet process and checks its combined log. One test checks
 * the boot milestones in order and the server requests made. The other runs the host twice on one
 * data folder against a LoopbackGameServer and expects the second run to log in as the same user
 * without registering.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace BrivaRix.Tests.Start
{
    /// <summary>
    /// The app started as the README starts it: the host as its own process, with its own stand-in servers.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TheAppBootsThroughItsBootstrappersLogsInAndComesToTheLobby()
        {
            var output = RunHost(out var exitCode, "--timeout", "60");

            // Each line must appear after the end of the previous match. Lines ending in a space,
            // such as "Logged in: user ", match whatever follows.
            AssertInOrder(output,
                "creating the application BrivaRix.Android.MainApplication",
                "creating the launcher activity BrivaRix.Android.MainGooglePlayActivity",
                "OnCreate initialize early bootstrapper",
                "StageManager: Stage none -> LoginStage",
                "activity resumed",
                "running the frame loop",
                "LoginStage: Logging in as a ClientTypeBrivaRixAndroidStandaloneGoogle guest",
                "EventStream: login_tracking_android ",
                "LoginStage: Logged in: user ",
                "StageManager: Stage LoginStage -> LobbyStage",
                "LobbyStage: Lobby shown in room Lobby; games by room: Lobby 20, HighLimit 1",
                "the lobby is shown",
                "pausing the activity",
                "destroying the activity",
                "Kill application");
            // The server requests are only required to be present, each after the GameServer
            // prefix, in any order.
            foreach (var request in new[]
                     {
                         "POST /mobile-user-registration-service/registration/android -> 200", "POST /login-service/v2/login -> 200",
                         "POST /login-tracking-service/public/v2/track/android -> 200", "GET /login-service/me -> 200",
                         "GET /lobby-service/games-info -> 200",
                     })
                Assert.Contains("GameServer: " + request, output);
            Assert.DoesNotContain("the app crashed", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void ASecondLaunchKeepsTheDevicesUserThroughItsSavedSession()
        {
            // Log discards the server's messages, and the using block stops the server when the
            // test ends.
            using var server = new LoopbackGameServer { Log = _ => { } };
            server.Start();
            // A fresh data folder is shared by both runs and deleted in the finally block even
            // when an assert fails.
            var data = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var first = RunHost(out _, "--server", server.Address, "--data", data, "--timeout", "3");
                var second = RunHost(out _, "--server", server.Address, "--data", data, "--timeout", "3");

                // Captures the word after "user ". With no match it gives the empty string, which
                // the next assert rules out.
                string User(string output) => Regex.Match(output, "LoginStage: Logged in: user (\\w+)").Groups[1].Value;
                Assert.NotEqual(string.Empty, User(first));
                Assert.Equal(User(first), User(second));
                Assert.Contains("first registration", first);
                Assert.DoesNotContain("first registration", second);
                // The second run must not even post to the registration path.
                Assert.DoesNotContain("/registration/android", second);
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }

        /// <summary>
        /// Reads stderr asynchronously while stdout is read to the end, so neither pipe can fill
        /// and stall the child. It returns stdout followed by stderr.
        /// </summary>
        internal static string RunHost(out int exitCode, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
            foreach (var arg in args) start.ArgumentList.Add(arg);
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output + error.Result;
            }
        }

        /// <summary>
        /// Searches ordinally from the end of the previous match. For lines "a", "b" in "b a b", a
        /// is found at 2, and then b at 4, not at 0.
        /// </summary>
        internal static void AssertInOrder(string output, params string[] lines)
        {
            var at = 0;
            foreach (var line in lines)
            {
                var found = output.IndexOf(line, at, StringComparison.Ordinal);
                Assert.True(found >= 0, $"'{line}' missing (in order) from:\n{output}");
                at = found + line.Length;
            }
        }
    }
}
