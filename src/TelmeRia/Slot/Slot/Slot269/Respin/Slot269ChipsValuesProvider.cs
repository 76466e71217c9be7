/*
 * Supplies chip values for the respin feature, and every raw value is multiplied by the bet
 * manager's FeatureValue. GetChipValues returns a map from position to value. Dynamic icons in the
 * current response supply real values, and any remaining positions are filled with random values.
 * The other getters return one position's value or the configured green and blue bounds, each
 * scaled by FeatureValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot269.Config;
using TelmeRia.Slot.Slot.Slot269.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    internal class Slot269ChipsValuesProvider : IChipsValuesProvider
    {
        private const int MaxFakeMultiplier = 3;
        private readonly Slot269BetManager _betManager;
        private readonly ISlot269ChipsConfig _chipsConfig;
        private readonly Random _random = new Random();
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot269ChipsValuesProvider(
            IResponseProvider<SpinResponse> responseProvider,
            Slot269BetManager betManager, ISlot269ChipsConfig chipsConfig)
        {
            _betManager = betManager;
            _chipsConfig = chipsConfig;
            _responseProvider = responseProvider;
        }

        public IDictionary<int, long> GetChipValues()
        {
            var dict = new Dictionary<int, long>();

            foreach (var icon in _responseProvider.Current.GetDynamicIcons())
            {
                // When several icons share a position, the first one seen is kept and later
                // duplicates are dropped.
                if (!dict.ContainsKey(icon.position))
                {
                    dict.Add(icon.position,
                        icon.value * _betManager.FeatureValue);
                }
            }

            // Positions from 0 to the green chip id count minus one that no dynamic icon filled
            // get a random value. Random.Next excludes its upper bound, so the multiplier is 1 or
            // 2. With MinBlueChipValue 5 and FeatureValue 10, the value is 50 or 100.
            for (var i = 0; i < _chipsConfig.GreenChipsIds.Count; i++)
            {
                if (!dict.ContainsKey(i))
                {
                    dict.Add(i,
                        _random.Next(1, MaxFakeMultiplier) * _chipsConfig.MinBlueChipValue *
                        _betManager.FeatureValue);
                }
            }

            return dict;
        }

        private long GetChipValue(int position)
        {
            // Returns 0 when no dynamic icon sits at the position, so GetTotalValue is also 0
            // there.
            return _responseProvider.Current.GetDynamicIcons()
                .FirstOrDefault(x => x.position == position)?.value ?? 0;
        }

        public long GetTotalValue(int position)
        {
            return GetChipValue(position) * _betManager.FeatureValue;
        }

        public long GetGreenMinValue()
        {
            return _chipsConfig.MinGreenChipValue * _betManager.FeatureValue;
        }

        public long GetGreenMaxValue()
        {
            return _chipsConfig.MaxGreenChipValue * _betManager.FeatureValue;
        }

        public long GetBlueMinValue()
        {
            return _chipsConfig.MinBlueChipValue * _betManager.FeatureValue;
        }

        public long GetBlueMaxValue()
        {
            return _chipsConfig.MaxBlueChipValue * _betManager.FeatureValue;
        }
    }
}
