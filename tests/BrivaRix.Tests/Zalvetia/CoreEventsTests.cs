/*
 * Checks two event helpers: a source that replays earlier raises to late subscribers, and a task
 * that completes from the first raise of an event and then unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Events;
using Core.Utils;
using Xunit;

namespace BrivaRix.Tests.Zalvetia
{
    public class CoreEventsTests
    {
        [Fact]
        public void ALateSubscriberIsGivenTheEarlierValuesThenTheNewOnes()
        {
            var source = new HistoricalEventSource<string>();
            source.Raise("launch intent");
            var seen = new List<string>();

            source.SubscribeWithReplay(seen.Add);
            source.Raise("new intent");

            Assert.Equal(new[] { "launch intent", "new intent" }, seen);
        }

        [Fact]
        public async Task FromEventTakesTheFirstRaiseAndLetsGoOfTheEvent()
        {
            // A plain delegate acts as the event, so the test can see exactly what FromEvent adds
            // and removes.
            Action<int> selected = null;
            var task = TaskUtils.FromEvent<int>(h => selected += h, h => selected -= h, CancellationToken.None);

            // Calling it proves FromEvent subscribed synchronously; otherwise selected would still
            // be null and the call would throw.
            selected(2);

            Assert.Equal(2, await task);
            // Null means the only handler was removed after the first raise.
            Assert.Null(selected);
        }
    }
}
