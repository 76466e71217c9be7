/*
 * Supplies Slot93's reel easings: a start curve that runs Expo.EaseOut at double time, and a
 * custom stop curve.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using Monosyne.Utils.Tweeners;
using ReelsEngine;
using System;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93FreeFallInternalReelsConfig : Slot57InternalReelsConfig
    {
        public Slot93FreeFallInternalReelsConfig(IReelsConfig config) : base(config)
        {
        }

        public override Func<float, float, float, float> GetStartEasing(int reelIndex) => (time, start, dx)
            => Expo.EaseOut(time * 2, start, dx);

        /// <summary>
        /// A back-style in-out curve over r from 0 to 1 with overshoot 0.75 × 1.525 = 1.14375. r =
        /// 0 gives x0, r = 0.5 gives x0 + dx/2, and r = 1 gives x0 + dx. The first half dips
        /// slightly below x0 and the second half overshoots past x0 + dx before settling.
        /// </summary>
        public static float StopEasing(float r, float x0, float dx)
        {
            float s = 0.75f;
            r *= 2;
            if (r < 1)
            {
                dx /= 2;
                return dx * (r * r * (((s *= 1.525f) + 1) * r - s)) + x0;
            }
            else
            {
                r -= 2;
                dx /= 2;
                return dx * (r * r * (((s *= 1.525f) + 1) * r + s) + 2f) + x0;
            }
        }

        public override Func<float, float, float, float> GetStopEasing(int reelIndex) => StopEasing;
    }
}
