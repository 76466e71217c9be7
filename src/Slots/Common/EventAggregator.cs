// The event aggregator of the shared slot code (Slots.Common): a message goes to every listener that implements
// IListener<T> for the message's type or a type it derives from, in the order they were added.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Slots.Common
{
    public class EventAggregator : IEventAggregator, IEventPublisher
    {
        private readonly object _sync = new object();
        private readonly List<Entry> _entries = new List<Entry>();

        public void AddListener(object listener, bool? holdStrongReference = null)
        {
            lock (_sync)
            {
                // Duplicates are matched by reference, so a listener added twice keeps its first
                // entry and its first reference strength.
                if (_entries.Any(e => ReferenceEquals(e.Target, listener)))
                {
                    return;
                }

                // Null or false means a weak reference: a listener that nothing else holds can be
                // collected, and it then silently stops receiving.
                _entries.Add(new Entry(listener, holdStrongReference == true));
            }
        }

        public void RemoveListener(object listener)
        {
            lock (_sync)
            {
                _entries.RemoveAll(e => ReferenceEquals(e.Target, listener));
            }
        }

        public void SendMessage<T>(T message)
        {
            // The runtime type decides delivery, so a Derived message sent as Base still reaches
            // IListener<Derived>. A null message falls back to T.
            var messageType = message == null ? typeof(T) : message.GetType();
            List<object> listeners;
            lock (_sync)
            {
                // Handlers run outside the lock on a snapshot, so a handler can add or remove
                // listeners; such changes apply from the next message.
                _entries.RemoveAll(e => e.Target == null);
                // A collection can happen between the purge and this read, hence the second null
                // check.
                listeners = _entries.Select(e => e.Target).Where(t => t != null).ToList();
            }

            foreach (var listener in listeners)
            {
                // A listener implementing several matching interfaces, such as IListener<object>
                // and IListener<Derived>, is called once per interface for one message.
                foreach (var handlerType in listener.GetType().GetInterfaces()
                             .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IListener<>)))
                {
                    if (handlerType.GetGenericArguments()[0].IsAssignableFrom(messageType))
                    {
                        try
                        {
                            handlerType.GetMethod(nameof(IListener<T>.Handle)).Invoke(listener, new object[] { message });
                        }
                        catch (TargetInvocationException e) when (e.InnerException != null)
                        {
                            // Rethrows the handler's own exception with its stack. This stops
                            // delivery to the remaining listeners.
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                }
            }
        }

        public Task SendMessageAsync<T>(T message)
        {
            // Delivery is synchronous; the returned task is already complete, and exceptions are
            // thrown directly to the caller.
            SendMessage(message);
            return Task.CompletedTask;
        }

        /// <summary>
        /// With a dispatcher the message is delivered on the game thread at the next frame; with null, at once.
        /// </summary>
        public void SendMessage<T>(T message, IDispatcher dispatcher)
        {
            // The task is dropped, so the caller neither waits for delayed delivery nor observes a
            // failure reported through that task.
            SendMessageAsync(message, dispatcher);
        }

        public Task SendMessageAsync<T>(T message, IDispatcher dispatcher)
        {
            return dispatcher == null ? SendMessageAsync(message) : dispatcher.ToGameThreadAsync(() => SendMessage(message));
        }

        public void SendMessage<T>() where T : new()
        {
            SendMessage(new T());
        }

        public Task SendMessageAsync<T>() where T : new()
        {
            return SendMessageAsync(new T());
        }

        private sealed class Entry
        {
            private readonly object _strong;
            private readonly WeakReference _weak;

            public Entry(object listener, bool strong)
            {
                if (strong)
                {
                    _strong = listener;
                }
                else
                {
                    _weak = new WeakReference(listener);
                }
            }

            /// <summary>
            /// A strong entry never loses its target. A weak one reads null once collected and is
            /// purged at the next send.
            /// </summary>
            public object Target => _strong ?? _weak?.Target;
        }
    }
}
