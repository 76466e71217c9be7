// Stand-in for the engine's Monosyne.Utils.Tweeners.Linear easing.
using System;

namespace Monosyne.Utils.Tweeners
{
    public static class Linear
    {
        public static readonly Func<float, float> LinearOnUnitIntervalDelegate = t => t;
    }
}
