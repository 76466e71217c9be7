/*
 * Checks that RetryHttpServiceDecorator repeats only requests that got no reply. A 500 reply is
 * returned as it is after one request, while a dead port is tried again as the policy allows. The
 * logger records the lines containing ->, which mark outgoing requests.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;
using GartaVan;
using GartaVan.Exceptions;
using GartaVan.Request;
using Melretix.Api.Http;
using UserService.GartaVan.Logging;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class RetryHttpServiceDecoratorTests
    {
        [Fact]
        public async Task RepeatsOnlyRequestsThatGotNoReply()
        {
            using var server = new LoopbackServer(r => LoopbackServer.Json("", 500));
            var sent = new List<string>();
            var http = new RetryHttpServiceDecorator(
                new LoggingHttpServiceDecorator(new HttpService(), new LoggerDecorator((level, message) => { if (message.Contains("->")) sent.Add(message); })),
                new ProgressiveDelayRetryPolicy(2, 1));

            Assert.Equal(500, (await http.GetStringResponseAsync(new HttpRequest(HttpMethod.Get, server.Url), CancellationToken.None)).StatusCode);
            var dead = new HttpRequest(HttpMethod.Get, $"http://127.0.0.1:{LoopbackServer.FreePort()}/");
            await Assert.ThrowsAsync<NoResponseException>(() => http.GetStringResponseAsync(dead, CancellationToken.None));

            Assert.Single(server.Requests);
            // The count is one send for the 500 plus three for the dead port: the first try and
            // two retries.
            Assert.Equal(4, sent.Count);
        }
    }
}
