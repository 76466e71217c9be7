/*
 * Holds a messenger and the handler it subscribed, so that disposing the token unsubscribes that
 * handler from that messenger.
 */
using System;
using System.Threading.Tasks;

namespace Messaging
{
    public struct SubscriptionToken<TPayload> : IDisposable
    {
        private readonly IMessenger _messenger;
        private readonly Func<Message<TPayload>, Task<bool>> _handler;

        public SubscriptionToken(IMessenger messenger, Func<Message<TPayload>, Task<bool>> handler)
        {
            _messenger = messenger;
            _handler = handler;
        }

        public void Dispose()
        {
            // A default token has no messenger, so disposing it does nothing.
            _messenger?.Unsubscribe(_handler);
        }
    }
}
