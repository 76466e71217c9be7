/*
 * Tests the spin button views by sending touch and up events straight to a button node. The
 * regular view must tell a click from a long click by how long the press lasts, and must ignore
 * presses after it is disposed. The auto-spin view must change the button's state as auto-spin
 * start and end messages arrive through an event aggregator.
 */
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Input;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using TelmeRia.Slot.Footer.SpinButtons.AutoSpin;
using TelmeRia.Slot.Footer.SpinButtons.Regular;
using Xunit;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

namespace BrivaRix.Tests.TelmeRia
{
    public class SpinButtonViewTests
    {
        /// <summary>
        /// Only the timestamp in milliseconds matters here; the position is zero.
        /// </summary>
        private static Touch At(long milliseconds) => new Touch(TouchDeviceType.TDT_UNDEFINED, true, 0U, Point.Zero, milliseconds);

        [Fact]
        public void APressHeldASecondIsALongClickAndAShorterOneAClickUntilTheViewIsDisposed()
        {
            var button = new ButtonNode(new SlotsGame());
            var view = new SpinButtonView(button);
            var clicks = 0;
            var longClicks = 0;
            view.Click += () => clicks++;
            view.LongClick += () => longClicks++;

            // Press 1 lasts 300 ms, a click. Press 2 lasts 1000 ms, a long click. Press 3 comes
            // after Dispose and is ignored, so each count ends at 1.
            button.SendEvent(new TouchEvent(At(0)));
            button.SendEvent(new UpEvent(At(300)));
            button.SendEvent(new TouchEvent(At(1000)));
            button.SendEvent(new UpEvent(At(2000)));
            view.Dispose();
            button.SendEvent(new TouchEvent(At(3000)));
            button.SendEvent(new UpEvent(At(3100)));

            Assert.Equal(1, clicks);
            Assert.Equal(1, longClicks);
        }

        /// <summary>
        /// The end of the auto spins turns the auto spin button back to its spin look ("up3"), not to the stop look
        /// ("up6") of the same set.
        /// </summary>
        [Fact]
        public void WhenItsAutoSpinsEndTheAutoSpinButtonShowsSpinAgain()
        {
            var button = new ButtonNode(new SlotsGame()) { Blank = true };
            var events = new EventAggregator();
            var view = new AutoSpinButtonView(button, events, false);

            // Starting 10 auto spins puts the button in its "up4" state.
            events.SendMessage(new AutoSpinEvents.Start(10));
            Assert.Equal("up4", button.GetActiveStateId());
            events.SendMessage(new AutoSpinEvents.End(0));

            // The end message with 0 must return the button to "up3".
            Assert.Equal("up3", button.GetActiveStateId());
            view.Dispose();
        }
    }
}
