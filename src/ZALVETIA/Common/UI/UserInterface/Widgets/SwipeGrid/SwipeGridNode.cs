/*
 * Table node that passes every event to the base table first and then raises one of four events
 * for a swipe, chosen by its direction.
 */
using System;
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Widgets.SwipeGrid
{
    /// <summary>
    /// Table that reports each swipe by its direction; the grid turns it into a page step.
    /// </summary>
    public class SwipeGridNode : TableNode
    {
        public event Action SwipeUp;
        public event Action SwipeDown;
        public event Action SwipeLeft;
        public event Action SwipeRight;

        public SwipeGridNode(Game game, IDataViewBinding binding)
            : base(game, binding)
        {
        }

        protected override void OnEvent(Event e)
        {
            // The base table handles every event first, so raising swipe events takes nothing away
            // from its normal handling.
            base.OnEvent(e);

            var swipeEvent = e as SwipeEvent;
            // Events other than swipes end here, and a direction outside the four cases raises
            // nothing.
            if (swipeEvent == null) return;

            switch (swipeEvent.Direction)
            {
                case SwipeDirection.Up:
                    SwipeUp?.Invoke();
                    break;
                case SwipeDirection.Down:
                    SwipeDown?.Invoke();
                    break;
                case SwipeDirection.Left:
                    SwipeLeft?.Invoke();
                    break;
                case SwipeDirection.Right:
                    SwipeRight?.Invoke();
                    break;
            }
        }
    }
}
