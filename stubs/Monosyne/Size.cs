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

        public static bool operator ==(Size a, Size b) => a.Equals(b);
        public static bool operator !=(Size a, Size b) => !a.Equals(b);

        public bool Equals(Size other) => Width == other.Width && Height == other.Height;
        public override bool Equals(object obj) => obj is Size s && Equals(s);
        public override int GetHashCode() => HashCode.Combine(Width, Height);
        public override string ToString() => $"{{Width:{Width} Height:{Height}}}";
    }
}
