using System;
using Monosyne;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.Model.Utils
{
    /// <summary>
    /// Steps a scroll area forward and back by whole steps: the number of steps is the move type's value (Two moves
    /// two steps), ToEnd goes to the end (or the start), and None takes the navigator's own move type. The offset
    /// stays between the start and the scroll range (content size less viewport size).
    /// </summary>
    public class ScrollMoveNavigatorV3
    {
        private readonly ScrollAreaNode _scrollArea;
        private readonly Size _step;
        private readonly ScrollMoveType _moveType;

        public ScrollMoveNavigatorV3(ScrollAreaNode scrollArea, Size step, ScrollMoveType moveType)
        {
            _scrollArea = scrollArea;
            _step = step;
            _moveType = moveType;
        }

        public void GoToNext(ScrollMoveType moveType)
        {
            Move(moveType, 1);
        }

        public void GoToPrevious(ScrollMoveType moveType)
        {
            Move(moveType, -1);
        }

        private void Move(ScrollMoveType moveType, int direction)
        {
            var type = moveType == ScrollMoveType.None ? _moveType : moveType;
            var maxX = Math.Max(0, _scrollArea.ContentSize.Width - _scrollArea.ViewportSize.Width);
            var maxY = Math.Max(0, _scrollArea.ContentSize.Height - _scrollArea.ViewportSize.Height);
            var offset = _scrollArea.ContentOffset;
            float x, y;
            if (type == ScrollMoveType.ToEnd)
            {
                x = direction > 0 ? maxX : 0;
                y = direction > 0 ? maxY : 0;
            }
            else
            {
                var steps = (int) type * direction;
                x = Math.Max(0, Math.Min(maxX, offset.X + _step.Width * steps));
                y = Math.Max(0, Math.Min(maxY, offset.Y + _step.Height * steps));
            }

            _scrollArea.ScrollTo(new Vector2D(x, y));
        }
    }
}
