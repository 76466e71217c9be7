// Stand-in for the engine's Monosyne.Vector2D: a 2D vector of floats.
using System;

namespace Monosyne
{
    public struct Vector2D : IEquatable<Vector2D>
    {
        public static readonly Vector2D Zero = new Vector2D(0, 0);
        public static readonly Vector2D One = new Vector2D(1, 1);
        public static readonly Vector2D Infinity = new Vector2D(float.PositiveInfinity, float.PositiveInfinity);

        /// <summary>LinearInterpolation as a delegate, for the interpolating actions.</summary>
        public static readonly Func<Vector2D, Vector2D, float, Vector2D> LinearInterpolationDelegate = LinearInterpolation;

        public float X;
        public float Y;

        public Vector2D(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2D(Vector2D other) : this(other.X, other.Y)
        {
        }

        public float Length => (float) System.Math.Sqrt(X * X + Y * Y);

        public static Vector2D LinearInterpolation(Vector2D from, Vector2D to, float t)
        {
            return new Vector2D(from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t);
        }

        /// <summary>The point at t on the quadratic Bezier curve from start through control to end.</summary>
        public static Vector2D SquaredBezierInterpolation(Vector2D start, Vector2D control, Vector2D end, float t)
        {
            var u = 1 - t;
            return start * (u * u) + control * (2 * u * t) + end * (t * t);
        }

        /// <summary>The point at t on the cubic Bezier curve from start through two controls to end.</summary>
        public static Vector2D CubicBezierInterpolation(Vector2D start, Vector2D control1, Vector2D control2, Vector2D end, float t)
        {
            var u = 1 - t;
            return start * (u * u * u) + control1 * (3 * u * u * t) + control2 * (3 * u * t * t) + end * (t * t * t);
        }

        /// <summary>The angle, in radians, of the segment from a to b against the X axis.</summary>
        public static float Angle(ref Vector2D a, ref Vector2D b) => (float) System.Math.Atan2(b.Y - a.Y, b.X - a.X);

        /// <summary>The length of the segment from a to b.</summary>
        public static void Distance(ref Vector2D a, ref Vector2D b, out float result) => result = (float) System.Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));

        /// <summary>The vector turned by the angle in radians.</summary>
        public static void Rotate(ref Vector2D vector, float angle, out Vector2D result)
        {
            var cos = (float) System.Math.Cos(angle);
            var sin = (float) System.Math.Sin(angle);
            result = new Vector2D(vector.X * cos - vector.Y * sin, vector.X * sin + vector.Y * cos);
        }

        public static void Set(float x, float y, ref Vector2D vector)
        {
            vector.X = x;
            vector.Y = y;
        }

        public static Vector2D Add(Vector2D a, Vector2D b) => a + b;

        public static Vector2D Multiply(Vector2D a, Vector2D b) => a * b;

        public static Vector2D Divide(Vector2D a, float f) => a / f;

        /// <summary>The direction of the vector in degrees against the X axis.</summary>
        public double CalculateToAngle() => System.Math.Atan2(Y, X) * 180 / System.Math.PI;

        public Point ToPoint() => new Point((int) X, (int) Y);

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
