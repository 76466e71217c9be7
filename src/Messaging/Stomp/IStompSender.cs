/*
 * Describes sending any STOMP frame, optionally cancellable, as one asynchronous operation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Messaging.Stomp
{
    public interface IStompSender
    {
        Task SendStompFrame(Frames.StompFrameBase stompFrame, CancellationToken cancellationToken = default(CancellationToken));
    }
}
