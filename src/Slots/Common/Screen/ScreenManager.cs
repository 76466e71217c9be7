using System;
using Monosyne;

namespace Slots.Common.Screen
{
    /// <summary>
    /// Knows the screen's projection (the size scenes are laid out in) and its orientation, and tells
    /// when the orientation changes.
    /// </summary>
    public class ScreenManager
    {
        public ScreenManager(Size projection, GameOrientation orientation = GameOrientation.Landscape)
        {
            Projection = projection;
            Orientation = orientation;
        }

        public event Action<GameOrientation> OrientationChanged;

        /// <summary>
        /// The layout size in the current orientation.
        /// </summary>
        public Size Projection { get; private set; }

        public GameOrientation Orientation { get; private set; }

        public bool IsLandscapeOrientation => Orientation == GameOrientation.Landscape;

        public bool IsPortraitOrientation => Orientation == GameOrientation.Portrait;

        /// <summary>
        /// The layout size in portrait orientation (the narrow side as the width), whatever the orientation now.
        /// </summary>
        public Size PortraitProjection => IsPortraitOrientation ? Projection : new Size(Projection.Height, Projection.Width);

        /// <summary>
        /// Turning the device swaps the projection's width and height.
        /// </summary>
        public void SetOrientation(GameOrientation orientation)
        {
            if (orientation == Orientation) return;
            Orientation = orientation;
            Projection = new Size(Projection.Height, Projection.Width);
            OrientationChanged?.Invoke(orientation);
        }
    }
}
