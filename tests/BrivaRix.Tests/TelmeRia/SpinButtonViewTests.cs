/*
 * Checks that the spin button view turns a press and release into a click or a long click by the
 * time between them, and reports nothing after Dispose.
 */
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using TelmeRia.Slot.Footer.SpinButtons.Regular;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SpinButtonViewTests
    {
        /// <summary>
        /// Builds a touch in which only the timestamp in milliseconds varies.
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

            button.SendEvent(new TouchEvent(At(0)));
            button.SendEvent(new UpEvent(At(300)));
            button.SendEvent(new TouchEvent(At(1000)));
            // A 300 ms hold gives a click and a 1000 ms hold a long click, so the bound lies above
            // 300 and at most at 1000.
            button.SendEvent(new UpEvent(At(2000)));
            view.Dispose();
            button.SendEvent(new TouchEvent(At(3000)));
            button.SendEvent(new UpEvent(At(3100)));

            Assert.Equal(1, clicks);
            Assert.Equal(1, longClicks);
        }
    }
}
