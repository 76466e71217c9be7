// Stand-in for the engine's Monosyne.Utils.Tweeners.Cubic easing: time t from 0 to 1, result from b to b + c.
namespace Monosyne.Utils.Tweeners
{
    public static class Cubic
    {
        public static float EaseIn(float t, float b, float c)
        {
            return c * t * t * t + b;
        }

        public static float EaseInOutOnUnitInterval(float t)
        {
            if (t < 0.5f)
            {
                return 4f * t * t * t;
            }

            var u = 2f * t - 2f;
            return 0.5f * u * u * u + 1f;
        }
    }
}
