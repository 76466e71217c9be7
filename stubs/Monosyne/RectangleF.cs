// Stand-in for the engine's Monosyne.RectangleF: a rectangle of floats.
using System;

namespace Monosyne
{
    public struct RectangleF : IEquatable<RectangleF>
    {
        public static readonly RectangleF Empty = new RectangleF(0, 0, 0, 0);

        public float X;
        public float Y;
        public float Width;
        public float Height;

        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float Left => X;
        public float Top => Y;
        public float Right => X + Width;
        public float Bottom => Y + Height;

        public bool IsEmpty() => Width == 0 && Height == 0;

        public bool Contains(Vector2D p) => p.X >= X && p.X < Right && p.Y >= Y && p.Y < Bottom;

        public static Rectangle ToRectangle(RectangleF r) => new Rectangle((int) r.X, (int) r.Y, (int) r.Width, (int) r.Height);

        public Rectangle ToRectangle() => ToRectangle(this);

        /// <summary>Whether the two rectangles overlap.</summary>
        public static bool Intersects(ref RectangleF a, ref RectangleF b) =>
            a.X < b.Right && b.X < a.Right && a.Y < b.Bottom && b.Y < a.Bottom;

        public static bool operator ==(RectangleF a, RectangleF b) => a.Equals(b);
        public static bool operator !=(RectangleF a, RectangleF b) => !a.Equals(b);

        public bool Equals(RectangleF o) => X == o.X && Y == o.Y && Width == o.Width && Height == o.Height;
        public override bool Equals(object obj) => obj is RectangleF r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(X, Y, Width, Height);
    }
}
