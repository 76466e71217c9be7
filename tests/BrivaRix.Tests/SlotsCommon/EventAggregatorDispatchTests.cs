/*
 * Checks that EventAggregator hands a message to the dispatcher when one is passed, and calls its
 * listeners directly when the dispatcher is null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class EventAggregatorDispatchTests
    {
        private sealed class Listener : IListener<string>
        {
            public readonly List<string> Got = new List<string>();

            public void Handle(string message) => Got.Add(message);
        }

        /// <summary>
        /// Holds each action instead of running it, so the test decides when the dispatched
        /// delivery happens.
        /// </summary>
        private sealed class QueueDispatcher : IDispatcher
        {
            public readonly Queue<Action> Pending = new Queue<Action>();

            public Task ToGameThreadAsync(Action action)
            {
                Pending.Enqueue(action);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void DeliversThroughTheDispatcherOrAtOnce()
        {
            var aggregator = new EventAggregator();
            var listener = new Listener();
            aggregator.AddListener(listener, true);
            var dispatcher = new QueueDispatcher();

            ((IEventPublisher)aggregator).SendMessage("later", dispatcher);
            // The "later" message was sent first but only queued, so at this point only "now" has
            // arrived.
            aggregator.SendMessage("now", null);
            Assert.Equal(new[] { "now" }, listener.Got);

            // Running the queued action delivers the deferred message to the same listener, after
            // the direct one.
            dispatcher.Pending.Dequeue()();
            Assert.Equal(new[] { "now", "later" }, listener.Got);
        }
    }
}
