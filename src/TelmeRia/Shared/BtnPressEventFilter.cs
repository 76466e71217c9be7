using System;
using Monosyne.Events;
using Monosyne.Events.Filters;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Turns the touches of a button into presses: a touch lifted longPressTime milliseconds or more after it went
    /// down is a long press, a sooner one a press. A cancelled touch is no press. It lets every event through.
    /// </summary>
    internal class BtnPressEventFilter : AbstractEventFilter
    {
        private readonly int _longPressTime;
        private readonly Action _longPress;
        private readonly Action _press;
        private long? _downTime;

        public BtnPressEventFilter(int longPressTime, Action longPress, Action press)
        {
            _longPressTime = longPressTime;
            _longPress = longPress;
            _press = press;
        }

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            switch (e)
            {
                case TouchEvent down:
                    _downTime = down.Touch.Timestamp;
                    down.Accept();
                    break;
                case CancelTouchEvent _:
                    _downTime = null;
                    break;
                case UpEvent up when _downTime.HasValue:
                    var heldTime = up.Touch.Timestamp - _downTime.Value;
                    _downTime = null;
                    if (heldTime >= _longPressTime)
                        _longPress();
                    else
                        _press();
                    break;
            }

            return false;
        }
    }
}
