/*
 * Checks what LoggingHttpServiceDecorator writes through LoggerDecorator. The outgoing request
 * line masks the Authorization value, and the reply is logged at Info with the request number,
 * status and content. A request with no listener is logged at Error and still throws.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;
using GartaVan;
using GartaVan.Exceptions;
using GartaVan.Request;
using UserService.GartaVan.Logging;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class LoggingHttpServiceDecoratorTests
    {
        [Fact]
        public async Task LogsRequestsWithSecretsMaskedRepliesAndFailures()
        {
            using var server = new LoopbackServer(r => LoopbackServer.Json("ok"));
            var lines = new List<string>();
            var http = new LoggingHttpServiceDecorator(new HttpService(), new LoggerDecorator((level, message) => lines.Add(level + " " + message)));

            await http.GetStringResponseAsync(new HttpRequest(HttpMethod.Get, server.Url).AddHeader("Authorization", "secret"), CancellationToken.None);
            var dead = new HttpRequest(HttpMethod.Get, $"http://127.0.0.1:{LoopbackServer.FreePort()}/");
            await Assert.ThrowsAsync<NoResponseException>(() => http.GetStringResponseAsync(dead, CancellationToken.None));

            Assert.Contains("Authorization: ***", lines[0]);
            Assert.DoesNotContain("secret", lines[0]);
            Assert.Equal("Info [0] <- status code: 200, content: ok", lines[1]);
            // The second request's outgoing line is lines[2], so its failure is the fourth line.
            // The bracketed number counts requests from 0.
            Assert.StartsWith("Error [1] <- Http error. NoResponseException", lines[3]);
        }
    }
}
