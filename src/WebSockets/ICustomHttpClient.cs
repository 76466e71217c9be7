/*
 * Sends an HTTP GET, taking the socket protections it may negotiate as an ordered list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WebSockets.Sockets;

namespace WebSockets
{
    public interface ICustomHttpClient
    {
        Task<HttpResponse> GetResponseAsync(HttpGetRequest request, IReadOnlyList<SocketProtection> negotiationProtocols, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Yields a sequence of responses for the one request, not a single response.
        /// </summary>
        Task<IEnumerable<HttpResponse>> GetAllResponsesAsync(HttpGetRequest request, IReadOnlyList<SocketProtection> negotiationProtocols, CancellationToken cancellationToken = default(CancellationToken));
    }
}
