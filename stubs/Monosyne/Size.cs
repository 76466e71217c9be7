// Stand-in for the engine's Monosyne.Size: a width and a height in whole units.
using System;

namespace Monosyne
{
    public struct Size : IEquatable<Size>
    {
        public static readonly Size Empty = new Size(0, 0);

        public int Width;
        public int Height;

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Whether both the width and the height are zero.</summary>
        public bool IsValueZero() => Width == 0 && Height == 0;

        public static bool IsValueZero(ref Size size) => size.IsValueZero();

        /// <summary>The middle of the size: half its width and half its height.</summary>
        public Vector2D GetMidpoint() => new Vector2D(Width / 2f, Height / 2f);

        public static bool operator ==(Size a, Size b) => a.Equals(b);
        public static bool operator !=(Size a, Size b) => !a.Equals(b);

        public bool Equals(Size other) => Width == other.Width && Height == other.Height;
        public override bool Equals(object obj) => obj is Size s && Equals(s);
        public override int GetHashCode() => HashCode.Combine(Width, Height);
        public override string ToString() => $"{{Width:{Width} Height:{Height}}}";
    }
}
