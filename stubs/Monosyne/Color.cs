// Stand-in for the engine's Monosyne.Color: an RGBA colour of bytes.
using System;

namespace Monosyne
{
    public struct Color : IEquatable<Color>
    {
        public static readonly Color White = new Color(255, 255, 255, 255);
        public static readonly Color Transparent = new Color(0, 0, 0, 0);
        public static readonly Color Yellow = new Color(255, 255, 0, 255);
        public static readonly Color Red = new Color(255, 0, 0, 255);
        public static readonly Color Blue = new Color(0, 0, 255, 255);

        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>An opaque colour.</summary>
        public Color(byte r, byte g, byte b) : this(r, g, b, 255)
        {
        }

        /// <summary>The colour a fraction t of the way from one colour to the other, channel by channel.</summary>
        public static Color LinearInterpolation(Color from, Color to, float t)
        {
            byte Lerp(byte a, byte b) => (byte) System.Math.Round(a + (b - a) * t);
            return new Color(Lerp(from.R, to.R), Lerp(from.G, to.G), Lerp(from.B, to.B), Lerp(from.A, to.A));
        }

        /// <summary>The colours mixed channel by channel, as a tint over a colour.</summary>
        public static Color operator *(Color a, Color b) =>
            new Color((byte) (a.R * b.R / 255), (byte) (a.G * b.G / 255), (byte) (a.B * b.B / 255), (byte) (a.A * b.A / 255));

        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        public bool Equals(Color o) => R == o.R && G == o.G && B == o.B && A == o.A;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(R, G, B, A);
    }
}
