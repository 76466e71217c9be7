/*
 * Derives gesture start and end points inside a rectangle, with the drag distance given as a
 * percentage of the rectangle shrunk by one pixel per side.
 */
namespace AutomationApi.Wrapper
{
    using Monosyne;

    internal class TouchPositions
    {
        private const int SafeGap = 1;

        private readonly int _gapX;
        private readonly int _gapY;
        private readonly Rectangle _rect;
        private readonly float _percents;

        /// <summary>
        /// Distance is measured in percent.
        /// </summary>
        public TouchPositions(Rectangle rect, int percents = 100)
        {
            _rect = rect;
            _percents = percents / 100f;

            // The gap from each edge is 1 plus half the inset size times the unused fraction. For
            // example, width 202 at 50% gives an inset of 200 and a gap of 1+50 = 51. Left then
            // falls at X+51 and Right at X+151, 100 px apart.
            _gapX = SafeGap + (int)((Width / 2) * (1 - (_percents)));
            _gapY = SafeGap + (int)((Height / 2) * (1 - (_percents)));
        }

        public Vector2D Left => new Vector2D(_rect.X + _gapX, _rect.Y + _rect.Height / 2);

        public Vector2D Right => new Vector2D(_rect.X + _rect.Width - _gapX, _rect.Y + _rect.Height / 2);

        public Vector2D Top => new Vector2D(_rect.X + _rect.Width / 2, _rect.Y + _gapY);

        public Vector2D Bottom => new Vector2D(_rect.X + _rect.Width/2, _rect.Y + _rect.Height - _gapY);

        public Vector2D Center => new Vector2D(_rect.X + _rect.Width / 2, _rect.Y + _rect.Height / 2);

        private int Width => (int)(_rect.Width - SafeGap * 2);

        private int Height => (int)(_rect.Height - SafeGap * 2);
    }
}
