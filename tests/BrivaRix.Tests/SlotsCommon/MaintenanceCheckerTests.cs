/*
 * Checks how MaintenanceChecker reads the maintenance status reply over real HTTP. Each test
 * starts a one-shot HttpListener on a free loopback port, lets the checker make its call, and gets
 * back both the checker's result and the path it asked for. The seconds left count only when
 * maintenance mode is on. A non-success status surfaces as HttpRequestException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Slots.Common.Network;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class MaintenanceCheckerTests
    {
        // Serves one answer per call on loopback and records the path asked for.
        private static async Task<(T Result, string Path)> AskServer<T>(int status, string body, Func<MaintenanceChecker, Task<T>> call)
        {
            // Binding a TcpListener to port 0 obtains a free port number. The probe is then
            // stopped so that HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var prefix = $"http://127.0.0.1:{port}/";
            using var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // Serves exactly one request and returns its path. Awaiting this task after the call
            // means the reply was fully written and the path can be checked.
            var served = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                context.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
                return context.Request.Url.AbsolutePath;
            });
            using var http = new HttpClient();
            var checker = new MaintenanceChecker(http, new Uri(prefix));
            var result = await call(checker);
            return (result, await served);
        }

        [Fact]
        public async Task ReadsTheSecondsLeftFromTheServer()
        {
            var (seconds, path) = await AskServer(200, "{\"maintenanceMode\":true,\"secondsLeft\":120}", c => c.GetMaintenanceSecondsLeft());

            Assert.Equal(120, seconds);
            Assert.Equal("/maintenance/status", path);
        }

        [Fact]
        public async Task NoMaintenanceMeansNoWait()
        {
            // A secondsLeft of 300 is ignored because maintenanceMode is false, so the result is
            // 0.
            var (seconds, _) = await AskServer(200, "{\"maintenanceMode\":false,\"secondsLeft\":300}", c => c.GetMaintenanceSecondsLeft());

            Assert.Equal(0, seconds);
        }

        [Fact]
        public async Task AFailedAnswerThrows()
        {
            // If call throws, AskServer never reaches its await of served, so the exception goes
            // straight to ThrowsAsync and the listener is disposed on the way out.
            await Assert.ThrowsAsync<HttpRequestException>(() =>
                AskServer(503, "", async c => await c.GetMaintenanceSecondsLeft()));
        }
    }
}
