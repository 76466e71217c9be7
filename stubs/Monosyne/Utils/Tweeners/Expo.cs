// Stand-in for the engine's Monosyne.Utils.Tweeners.Expo easing: time t from 0 to 1, result from b to b + c.
using System;

namespace Monosyne.Utils.Tweeners
{
    public static class Expo
    {
        public static float EaseOut(float t, float b, float c)
        {
            return t >= 1f ? b + c : c * (1f - (float)System.Math.Pow(2, -10 * t)) + b;
        }

        public static float EaseInOut(float t, float b, float c)
        {
            if (t <= 0f)
            {
                return b;
            }

            if (t >= 1f)
            {
                return b + c;
            }

            return t < 0.5f
                ? c / 2f * (float)System.Math.Pow(2, 20 * t - 10) + b
                : c / 2f * (2f - (float)System.Math.Pow(2, -20 * t + 10)) + b;
        }
    }
}
