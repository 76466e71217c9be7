/*
 * Describes subscribing an async handler for typed payloads under a key with a replay mode, and
 * removing that handler.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public interface IMessenger
    {
        Task<SubscriptionToken<TPayload>> Subscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler, string subscriptionKey, MessageReplayMode replayMode);

        void Unsubscribe<TPayload>(Func<Message<TPayload>, Task<bool>> asyncHandler);
    }
}
