// Stand-in for the engine's Monosyne.Utils.MathHelper: interpolation and angle helpers.
using System;

namespace Monosyne.Utils
{
    public static class MathHelper
    {
        public static readonly Func<float, float, float, float> LinearFloatInterpolationDelegate = LinearInterpolation;

        public static double LinearInterpolation(double from, double to, float amount)
        {
            return from + (to - from) * amount;
        }

        public static float LinearInterpolation(float from, float to, float amount)
        {
            return from + (to - from) * amount;
        }

        public static int LinearInterpolation(int from, int to, float amount)
        {
            return (int)(from + (to - from) * amount);
        }

        public static long LinearInterpolation(long from, long to, float amount)
        {
            return (long)(from + (to - from) * amount);
        }

        public static float ToDegrees(float radians)
        {
            return radians * 180f / (float)System.Math.PI;
        }

        public static int Clamp(int value, int min, int max)
        {
            return System.Math.Min(System.Math.Max(value, min), max);
        }
    }
}
