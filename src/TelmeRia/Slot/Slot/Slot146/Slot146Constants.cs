/*
 * Shared Slot146 settings: line count, icon ids, shake and scale counts, timing values and a
 * lookup of scale factors by a small integer key.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal static class Slot146Constants
    {
        public const int SimpleLineCount = 4;
        /// <summary>
        /// Slot146IconEnumerator swaps any icon equal to FakeIconId for a random id drawn with
        /// MinChangeIconId as the lower bound and FakeIconId - 1 as the upper.
        /// </summary>
        public const int FakeIconId = 14;
        public const int MinChangeIconId = 3;

        public const int HippoAnimShift = 4;
        public const int MaxShakeOffset = 5;
        public const int ScalablePartCount = 2;

        public const int HippoAnimationTime = 2400;

        public const int ScaleDuration = 500;
        public const int TimeBeforeScale = 900;
        public const int TimeBetweenScale = 150;
        public const int ShakeFrequency = 50;
        public const int ReelOffset = 50;
        /// <summary>
        /// Only keys 0 to 4 exist, so indexing any other key throws KeyNotFoundException; for
        /// example, key 2 gives 0.66.
        /// </summary>
        public static readonly Dictionary<int, float> ScaleFactor = new Dictionary<int, float> {
            {0, 1f}, {1, 0.8f}, {2, 0.66f}, {3, 0.57f}, {4, 0.5f}
        };
    }
}
