// Stand-in for the engine's Monosyne.Utils.Tweeners.Back easing (overshoots a little): time t from 0 to 1, result
// from b to b + c.
namespace Monosyne.Utils.Tweeners
{
    public static class Back
    {
        private const float Overshoot = 1.70158f;

        public static float EaseIn(float t)
        {
            return EaseIn(t, 0f, 1f);
        }

        public static float EaseIn(float t, float b, float c)
        {
            return c * t * t * ((Overshoot + 1f) * t - Overshoot) + b;
        }

        public static float EaseOut(float t, float b, float c)
        {
            var u = t - 1f;
            return c * (u * u * ((Overshoot + 1f) * u + Overshoot) + 1f) + b;
        }

        public static float EaseInOut(float t, float b, float c)
        {
            const float s = Overshoot * 1.525f;
            var u = t * 2f;
            if (u < 1f)
            {
                return c / 2f * (u * u * ((s + 1f) * u - s)) + b;
            }

            u -= 2f;
            return c / 2f * (u * u * ((s + 1f) * u + s) + 2f) + b;
        }
    }
}
