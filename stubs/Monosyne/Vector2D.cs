// Stand-in for the engine's Monosyne.Vector2D: a 2D vector of floats.
using System;

namespace Monosyne
{
    public struct Vector2D : IEquatable<Vector2D>
    {
        public static readonly Vector2D Zero = new Vector2D(0, 0);
        public static readonly Vector2D One = new Vector2D(1, 1);

        public float X;
        public float Y;

        public Vector2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float Length => (float) Math.Sqrt(X * X + Y * Y);

        public static Vector2D LinearInterpolation(Vector2D from, Vector2D to, float t)
        {
            return new Vector2D(from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t);
        }

        public static float Distance(Vector2D a, Vector2D b)
        {
            return (a - b).Length;
        }

        public static Vector2D operator +(Vector2D a, Vector2D b) => new Vector2D(a.X + b.X, a.Y + b.Y);
        public static Vector2D operator -(Vector2D a, Vector2D b) => new Vector2D(a.X - b.X, a.Y - b.Y);
        public static Vector2D operator -(Vector2D a) => new Vector2D(-a.X, -a.Y);
        public static Vector2D operator *(Vector2D a, float f) => new Vector2D(a.X * f, a.Y * f);
        public static Vector2D operator *(float f, Vector2D a) => new Vector2D(a.X * f, a.Y * f);
        public static Vector2D operator *(Vector2D a, Vector2D b) => new Vector2D(a.X * b.X, a.Y * b.Y);
        public static Vector2D operator /(Vector2D a, float f) => new Vector2D(a.X / f, a.Y / f);
        public static Vector2D operator /(Vector2D a, Vector2D b) => new Vector2D(a.X / b.X, a.Y / b.Y);
        public static bool operator ==(Vector2D a, Vector2D b) => a.Equals(b);
        public static bool operator !=(Vector2D a, Vector2D b) => !a.Equals(b);

        public bool Equals(Vector2D other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is Vector2D v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(X, Y);
        public override string ToString() => $"{{X:{X} Y:{Y}}}";
    }
}
