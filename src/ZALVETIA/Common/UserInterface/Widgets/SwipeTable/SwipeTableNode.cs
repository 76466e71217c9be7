using System;
using Monosyne;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Table that turns a swipe into a page step: in portrait the pages follow each other
    /// downwards, so a swipe up shows the next one; otherwise they follow to the right, so a swipe
    /// left shows the next one.
    /// </summary>
    public class SwipeTableNode : TableNode
    {
        private readonly bool _isPortraitOrientation;

        public event Action SwipeNext;
        public event Action SwipePrevious;

        public SwipeTableNode(Game game, IDataViewBinding binding, bool isPortraitOrientation)
            : base(game, binding)
        {
            _isPortraitOrientation = isPortraitOrientation;
        }

        protected override void OnEvent(Event e)
        {
            base.OnEvent(e);

            var swipeEvent = e as SwipeEvent;
            if (swipeEvent == null) return;

            // Swipes across the paging axis are ignored.
            var next = _isPortraitOrientation ? SwipeDirection.Up : SwipeDirection.Left;
            var previous = _isPortraitOrientation ? SwipeDirection.Down : SwipeDirection.Right;
            if (swipeEvent.Direction == next)
            {
                SwipeNext?.Invoke();
            }
            else if (swipeEvent.Direction == previous)
            {
                SwipePrevious?.Invoke();
            }
        }
    }
}
