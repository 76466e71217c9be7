/*
 * Sends one reels Accelerate message through the shared event aggregator each time this worker
 * step runs.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Events;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Slots.Common;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    /// <summary>
    /// Worker step that only tells the reels to accelerate and finishes at once.
    /// </summary>
    public class Slot277AccelerateEventWorker : IWorker
    {
        private readonly IEventAggregator _eventAggregator;
        public Slot277AccelerateEventWorker(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _eventAggregator.SendMessage<ReelsEvents.Accelerate>();
            // The token is never checked, and the completed task returned here does not follow any
            // work that listeners start in response to the message.
            return Task.CompletedTask;
        }
    }
}
