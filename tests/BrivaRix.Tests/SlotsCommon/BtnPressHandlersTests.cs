/*
 * Checks AddBtnPressHandlers: a LongTouchEvent calls the long-press handler once and stops one of
 * the two clicks after it from counting as a press.
 */
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils.Machines;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class BtnPressHandlersTests
    {
        [Fact]
        public void ALongPressIsNotAlsoAPress()
        {
            var button = new ButtonNode(new Game());
            var longPresses = 0;
            var presses = 0;
            button.AddBtnPressHandlers(() => longPresses++, () => presses++);

            button.SendEvent(new LongTouchEvent(new Touch(TouchDeviceType.Finger, true, 1, new Point(0, 0), 0)));
            button.DoClick();
            button.DoClick();

            Assert.Equal(1, longPresses);
            Assert.Equal(1, presses);
        }
    }
}
