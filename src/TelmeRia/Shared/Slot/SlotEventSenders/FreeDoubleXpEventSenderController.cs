using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    /// <summary>
    /// Shows the free double XP popup through an event: FreeDoubleXP is sent with an awaiter, which its popup holds
    /// until it closes.
    /// </summary>
    public class FreeDoubleXpEventSenderController
    {
        private readonly IEventAggregator _eventAggregator;

        public FreeDoubleXpEventSenderController(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public async Task ShowPopupAsync()
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            _eventAggregator.SendMessage(new FreeDoubleXP(awaiter));
            await awaiter.Task;
        }
    }
}
