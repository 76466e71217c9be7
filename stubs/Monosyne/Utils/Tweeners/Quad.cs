// Stand-in for the engine's Monosyne.Utils.Tweeners.Quad easing: time t from 0 to 1, result from b to b + c.
using System;

namespace Monosyne.Utils.Tweeners
{
    public static class Quad
    {
        public static readonly Func<float, float> EaseOutOnUnitIntervalDelegate = t => EaseOut(t, 0f, 1f);

        public static float EaseIn(float t, float b, float c)
        {
            return c * t * t + b;
        }

        public static float EaseOut(float t, float b, float c)
        {
            return -c * t * (t - 2f) + b;
        }
    }
}
