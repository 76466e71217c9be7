/*
 * Shows a popup by publishing a show event that carries a completion source, then waits until
 * whoever handles the event completes it. A cancelled completion ends the wait quietly instead of
 * throwing.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using Monosyne.Components;
using Slots.Common;

namespace TelmeRia.Slot.Components.PopupsComponents
{
    public class SlotPopupController
    {
        private readonly IEventAggregator _eventAggregator;

        public SlotPopupController(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public async Task ShowAsyncV3(GameComponent popup)
        {
            try
            {
                TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();
                SlotEvents.ShowPopupV3Event popupOpenEvent = new SlotEvents.ShowPopupV3Event(popup, completionSource);
                _eventAggregator.SendMessage(popupOpenEvent);
                await completionSource.Task;
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
