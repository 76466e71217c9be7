// Stand-in for the engine's Monosyne.Point: a point in whole units.
using System;

namespace Monosyne
{
    public struct Point : IEquatable<Point>
    {
        public static readonly Point Zero = new Point(0, 0);

        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static bool operator ==(Point a, Point b) => a.Equals(b);
        public static bool operator !=(Point a, Point b) => !a.Equals(b);

        public bool Equals(Point o) => X == o.X && Y == o.Y;
        public override bool Equals(object obj) => obj is Point p && Equals(p);
        public override int GetHashCode() => HashCode.Combine(X, Y);
    }
}
