/*
 * Runs the ClientLibraries example as a separate dotnet process and checks its console output and
 * exit code. Against a LoopbackGameServer started in the test, each client path must report
 * success and the server log must show both SEND frames. Against a port with nothing listening,
 * each path must report FAILED and the process must exit with 1. RunExample passes the server
 * address as the --server argument and returns standard output followed by standard error.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;

namespace BrivaRix.Tests.Examples
{
    /// <summary>
    /// The client libraries' example run as the README runs it: its own process against a started stand-in server.
    /// </summary>
    public class ClientLibrariesExampleTests
    {
        [Fact]
        public void TheExampleEchoesAStompAndANucleusMessageAndStoresTheBundle()
        {
            var log = new ConcurrentQueue<string>();
            // Log lines go into a concurrent queue because the server writes them while the
            // example process talks to it.
            using var server = new LoopbackGameServer { Log = log.Enqueue };
            server.Start();

            var output = RunExample(out var exitCode, server.Address);

            Assert.Equal(0, exitCode);
            Assert.Contains("STOMP over web sockets (018 on 039/040): sent '{\"Text\":\"Hello over STOMP\"}' to /topic/example", output);
            Assert.Contains("of type greeting: \"Hello over STOMP\"; disconnected", output);
            Assert.Contains("(receipt for example-1), got back message message-2: \"Hello over Nucleus\"; stopped", output);
            Assert.Contains("Remote resources (035): bundle welcome version 1.2, 63 bytes", output);
            Assert.Contains("welcome.txt (21 bytes, SHA-256 checked): Welcome to BrivaRix!", output);
            Assert.Contains("GameServer: STOMP session-1 SEND /topic/example", log);
            Assert.Contains("GameServer: STOMP session-2 SEND /topic/nucleus", log);
        }

        [Fact]
        public void WithNoServerEveryStepFailsAndTheExampleExitsOne()
        {
            // Binding to port 0 lets the operating system pick a free port, which is released
            // right away, so the URL points at a port with nothing listening.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();

            var output = RunExample(out var exitCode, $"http://127.0.0.1:{port}/");

            Assert.Equal(1, exitCode);
            Assert.Contains("STOMP over web sockets (018 on 039/040): FAILED: connecting to ", output);
            Assert.Contains("Nucleus (025, 027's STOMP, 028's connector): FAILED: ", output);
            Assert.Contains("Remote resources (035): FAILED: ", output);
        }

        private static string RunExample(out int exitCode, string server)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            // The example's assembly is expected next to the test binaries in
            // AppContext.BaseDirectory.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ClientLibraries.dll"));
            start.ArgumentList.Add("--server");
            start.ArgumentList.Add(server);
            using (var process = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is read to the end,
                // so neither pipe can fill up and block the process.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output + error.Result;
            }
        }
    }
}
