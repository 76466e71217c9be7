// Stand-in for the engine's Monosyne.Utils.Tweeners.Quart easing: time t from 0 to 1, result from b to b + c.
namespace Monosyne.Utils.Tweeners
{
    public static class Quart
    {
        public static float EaseIn(float t, float b, float c)
        {
            return c * t * t * t * t + b;
        }
    }
}
