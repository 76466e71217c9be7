/*
 * Describes sending one text message over a web socket, optionally cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Messaging.WebSockets
{
    public interface IWebSocketConnection
    {
        Task SendTextMessageAsync(string text, CancellationToken cancellationToken = default(CancellationToken));
    }
}
