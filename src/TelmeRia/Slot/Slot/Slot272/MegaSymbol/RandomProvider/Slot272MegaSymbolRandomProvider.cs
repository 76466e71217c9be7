/*
 * Produces the random values that shape a mega symbol spin: its size, start reel, icon, durations,
 * delays and animation speed. All of them come from one shared Random and the ranges in the mega
 * symbol and regular configs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.RandomProvider
{
    internal class Slot272MegaSymbolRandomProvider
    {
        /// <summary>
        /// Each size appears as many times as its weight, so a uniform pick is weighted; e.g. {2:
        /// 3, 3: 1} gives [2, 2, 2, 3], so size 2 comes up with chance 3/4.
        /// </summary>
        private readonly List<int> _megaSymbolSizesWithProbability = new List<int>();
        private readonly Random _random = new Random();

        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;

        public Slot272MegaSymbolRandomProvider(ISlot272RegularConfig regularConfig,
            ISlot272MegaSymbolConfig megaSymbolConfig)
        {
            _regularConfig = regularConfig;
            _megaSymbolConfig = megaSymbolConfig;
            foreach (var pair in _megaSymbolConfig.MegaSymbolSizeAndProbability)
                _megaSymbolSizesWithProbability.AddRange(Enumerable.Repeat(pair.Key, pair.Value));
        }

        public int RandomIcon => GetRandom(_megaSymbolConfig.MegaSymbolIconRange);
        public int RandomSpinDuration => GetRandom(_megaSymbolConfig.RandomMegaSymbolSpinDuration);
        public int RandomSpinDelay => GetRandom(_megaSymbolConfig.RandomMegaSymbolSpinDelay);
        public int RandomStopDelay => GetRandom(_megaSymbolConfig.RandomMegaSymbolStopDelay);
        public float RandomTimeScale => GetRandomTimeScale();
        public int RandomIconSize => GetRandomIconSize();

        public int GetRandomReel(int iconSize)
        {
            // With 5 reels and size 3 the range is 2, giving start reels 0 to 2, so the symbol's
            // last column is at most the last reel.
            var range = _regularConfig.ReelCount - iconSize;
            return _random.Next(0, range + 1);
        }

        private int GetRandom(Range range)
        {
            // Max is inclusive: Min 1 and Max 3 yield 1, 2 or 3.
            return _random.Next(range.Min, range.Max + 1);
        }

        private float GetRandomTimeScale()
        {
            // With TimeScaleDepth 0.2 the result lies between 0.8 and 1.2, centred on normal
            // speed.
            var depth = (float)_random.NextDouble() * _megaSymbolConfig.TimeScaleDepth;
            var sign = _random.Next(0, 2) != 0 ? 1 : -1;
            return 1 + (sign * depth);
        }

        private int GetRandomIconSize()
        {
            return _megaSymbolSizesWithProbability[_random.Next(0, _megaSymbolSizesWithProbability.Count)];
        }
    }
}
