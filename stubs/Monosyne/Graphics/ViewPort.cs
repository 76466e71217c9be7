// Stand-in for the engine's Monosyne.Graphics.ViewPort: the screen rectangle the game is drawn into.
using System;

namespace Monosyne.Graphics
{
    public struct ViewPort : IEquatable<ViewPort>
    {
        public static readonly ViewPort Empty = new ViewPort();

        public ViewPort(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public int Left { get; }

        public int Top { get; }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// The view port for a screen area at (x, y) of the given size: with <see cref="AspectMode.Original"/> it is
        /// the largest centred rectangle of the projection's aspect; otherwise the whole area.
        /// </summary>
        public static ViewPort CreateViewPort(int x, int y, int width, int height, ref RectangleF projection, AspectMode aspectMode)
        {
            if (aspectMode != AspectMode.Original || projection.Width <= 0 || projection.Height <= 0)
                return new ViewPort(x, y, width, height);
            var scale = System.Math.Min(width / projection.Width, height / projection.Height);
            var w = (int) System.Math.Round(projection.Width * scale);
            var h = (int) System.Math.Round(projection.Height * scale);
            return new ViewPort(x + (width - w) / 2, y + (height - h) / 2, w, h);
        }

        public bool Equals(ViewPort other) =>
            Left == other.Left && Top == other.Top && Width == other.Width && Height == other.Height;

        public override bool Equals(object obj) => obj is ViewPort other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Left, Top, Width, Height);
    }
}
