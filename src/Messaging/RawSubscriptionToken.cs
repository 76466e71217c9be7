/*
 * Returned by Subscribe; disposing it unsubscribes the stored handler, so a using block can end a
 * subscription.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace Messaging
{
	public struct RawSubscriptionToken<TRawMessage> : IDisposable
    {
	    
        [NotNull] private readonly IRawMessenger<TRawMessage> _listener;
        [NotNull] private readonly Func<TRawMessage, Task<bool>> _handler;

        public RawSubscriptionToken(IRawMessenger<TRawMessage> listener, Func<TRawMessage, Task<bool>> handler)
        {
            _listener = listener;
            _handler = handler;
        }

        public void Dispose()
        {
            // A default token has a null listener, so disposing it does nothing.
            _listener?.Unsubscribe(_handler);
        }
    }
}
