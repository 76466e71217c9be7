// Stand-in for the engine's Monosyne.Rectangle: a rectangle in whole units.
using System;

namespace Monosyne
{
    public struct Rectangle : IEquatable<Rectangle>
    {
        public static readonly Rectangle Empty = new Rectangle(0, 0, 0, 0);

        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rectangle(Size size) : this(0, 0, size.Width, size.Height)
        {
        }

        public Rectangle(Point location, Size size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        /// <summary>A rectangle of the size at the position, its coordinates cut to whole units.</summary>
        public Rectangle(Vector2D position, Size size) : this((int) position.X, (int) position.Y, size.Width, size.Height)
        {
        }

        public int Left => X;
        public int Top => Y;
        public int Right => X + Width;
        public int Bottom => Y + Height;

        public Size Size() => new Size(Width, Height);

        /// <summary>The top left corner.</summary>
        public Vector2D Position() => new Vector2D(X, Y);

        /// <summary>The middle of the rectangle.</summary>
        public Vector2D GetMidpoint() => new Vector2D(X + Width / 2f, Y + Height / 2f);

        /// <summary>The part the two rectangles share; Empty when they do not overlap.</summary>
        public static void Intersect(ref Rectangle a, ref Rectangle b, ref Rectangle result)
        {
            int left = System.Math.Max(a.X, b.X), top = System.Math.Max(a.Y, b.Y);
            int right = System.Math.Min(a.Right, b.Right), bottom = System.Math.Min(a.Bottom, b.Bottom);
            result = right > left && bottom > top ? new Rectangle(left, top, right - left, bottom - top) : Empty;
        }

        public bool IsEmpty() => Width == 0 && Height == 0;

        public bool Contains(int x, int y) => x >= X && x < Right && y >= Y && y < Bottom;

        public static RectangleF ToRectangleF(Rectangle r) => new RectangleF(r.X, r.Y, r.Width, r.Height);

        public static bool operator ==(Rectangle a, Rectangle b) => a.Equals(b);
        public static bool operator !=(Rectangle a, Rectangle b) => !a.Equals(b);

        public bool Equals(Rectangle o) => X == o.X && Y == o.Y && Width == o.Width && Height == o.Height;
        public override bool Equals(object obj) => obj is Rectangle r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(X, Y, Width, Height);
        public override string ToString() => $"{{X:{X} Y:{Y} Width:{Width} Height:{Height}}}";
    }
}
