// Stand-in for the engine's Monosyne.Utils.Tweeners.Sine easing: time t from 0 to 1, result from b to b + c.
using System;

namespace Monosyne.Utils.Tweeners
{
    public static class Sine
    {
        public static float EaseOut(float t, float b, float c)
        {
            return c * (float)System.Math.Sin(t * System.Math.PI / 2) + b;
        }
    }
}
