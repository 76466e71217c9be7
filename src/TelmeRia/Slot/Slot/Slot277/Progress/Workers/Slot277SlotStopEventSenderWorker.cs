/*
 * A worker step that publishes a Stop message through the event aggregator and finishes at once,
 * so the next worker starts as soon as the message is sent. The token is not used.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Events.ReelsEvents;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot277.Progress.Workers
{
    public class Slot277SlotStopEventSenderWorker : IWorker
    {
        private readonly IEventAggregator _eventAggregator;

        public Slot277SlotStopEventSenderWorker(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            _eventAggregator.SendMessage<Stop>();
            return Task.CompletedTask;
        }
    }
}
