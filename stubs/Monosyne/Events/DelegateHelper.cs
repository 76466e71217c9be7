// Stand-in for the engine's Monosyne.Events.DelegateHelper: runs a handler only for touch events of one kind,
// accepting the event when asked.
using System;

namespace Monosyne.Events
{
    public static class DelegateHelper
    {
        public static void FilterEvent<T>(this AbstractTouchEvent e, Action handler, bool accept = false) where T : AbstractTouchEvent
        {
            if (!(e is T))
            {
                return;
            }

            handler?.Invoke();
            if (accept)
            {
                e.Accept();
            }
        }
    }
}
