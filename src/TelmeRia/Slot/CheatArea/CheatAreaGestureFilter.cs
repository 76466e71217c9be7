using System;
using Monosyne.Events;
using Monosyne.Events.Filters;

namespace TelmeRia.Slot.CheatArea
{
    /// <summary>
    /// Hands the swipes and long touches that reach the cheat area to it, accepting them; other events go on.
    /// </summary>
    internal class CheatAreaGestureFilter : AbstractEventFilter
    {
        private readonly Action _swipe;
        private readonly Action _longTouch;

        public CheatAreaGestureFilter(Action swipe, Action longTouch)
        {
            _swipe = swipe;
            _longTouch = longTouch;
        }

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            if (e is AbstractTouchEvent touch)
            {
                touch.FilterEvent<SwipeEvent>(_swipe, true);
                touch.FilterEvent<LongTouchEvent>(_longTouch, true);
            }

            return false;
        }
    }
}
