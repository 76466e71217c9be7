/*
 * Checks that the out-of-coins component, on an out-of-coins popup message, shows the popup and
 * holds the message's awaiter. The awaiter's task stays pending while the popup is open and
 * completes after the popup is closed.
 */
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.Events;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class OutOfCoinsPopupTests
    {
        [Fact]
        public async Task TheOutOfCoinsPopupHoldsTheAskerUntilItIsClosed()
        {
            var stage = new PopupStage();
            var events = new EventAggregator();
            var component = new OutOfCoinsComponent(new SlotUiControlFactory(stage.Game), stage, events);
            component.Subscribe();
            var awaiter = new Awaiter();
            // The test takes one reference before sending the message. It then expects the task to
            // stay pending until the popup is closed.
            awaiter.AddRef();

            events.SendMessage(new SlotEvents.OutOfCoinsPopup(awaiter));
            var popup = await stage.Shown<OutOfCoinsPopup>();

            Assert.NotNull(popup);
            Assert.False(awaiter.Task.IsCompleted);
            popup.Close();
            // Completion follows the close asynchronously, so the stage runs until the task is
            // done.
            await stage.RunUntil(() => awaiter.Task.IsCompleted);
            Assert.True(awaiter.Task.IsCompleted);
        }
    }
}
