/*
 * Checks HttpService against a LoopbackServer. A PUT with a header and a JSON body returns as a
 * normal response even at status 409, echoing the method, body and header, and the Content-Type
 * sent carries charset utf-8. A request to a port with no listener throws NoResponseException.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Exceptions;
using GartaVan.Request;
using Xunit;

namespace BrivaRix.Tests.ClientLibraries
{
    public class GartaVanTests
    {
        [Fact]
        public async Task SendsHeadersAndJsonBodyAndReadsAnyStatusAsAReply()
        {
            using var server = new LoopbackServer(r => new LoopbackServer.Reply
            {
                Status = 409, Body = r.Method + " " + r.Body, Headers = { ["X-Echo"] = r.Headers["X-Trace"] }
            });
            var request = new HttpRequest(HttpMethod.Put, server.Url + "items/1").AddHeader("X-Trace", "t1").WithJsonContent("{\"a\":1}");

            var response = await new HttpService().GetStringResponseAsync(request, CancellationToken.None);

            Assert.Equal(409, response.StatusCode);
            Assert.Equal("PUT {\"a\":1}", response.Content);
            Assert.Equal("t1", response.Headers["X-Echo"].Single());
            Assert.Equal("application/json; charset=utf-8", server.Requests[0].Headers["Content-Type"]);
        }

        [Fact]
        public async Task NoListenerMeansNoResponse()
        {
            // FreePort returns a port that was just released, so nothing listens there.
            var request = new HttpRequest(HttpMethod.Get, $"http://127.0.0.1:{LoopbackServer.FreePort()}/");

            await Assert.ThrowsAsync<NoResponseException>(() => new HttpService().GetByteResponseAsync(request, CancellationToken.None));
        }
    }
}
