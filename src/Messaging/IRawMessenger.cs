using System;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IRawMessenger<TRawMessage>
    {
        /// <summary>
        /// The handler returns true when it handled the message.
        /// </summary>
        Task<RawSubscriptionToken<TRawMessage>> Subscribe(Func<TRawMessage, Task<bool>> asyncHandler, MessageReplayMode replayMode);

        void Unsubscribe(Func<TRawMessage, Task<bool>> asyncHandler);
    }
}
