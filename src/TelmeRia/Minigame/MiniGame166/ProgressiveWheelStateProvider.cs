/*
 * Tracks the current and previous sector values of a progressive wheel and maps each value to
 * animation state names and display text. Positive values are coin sectors, and any other value
 * names a star count by its absolute value. TrySetChangedWheelsData swaps in a new wheel only if
 * its values differ, and IsSectorChanged then compares sectors between the two versions.
 */
using System;
using System.Linq;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame166
{
    internal class ProgressiveWheelStateProvider : IProgressiveWheelStateProvider
    {
        private WheelItem _previousWheel;

        private WheelItem _currentWheel;

        public ProgressiveWheelStateProvider(WheelItem wheelMessages)
        {
            // Both start as the same wheel, so no sector counts as changed until new data arrives.
            _currentWheel = _previousWheel = wheelMessages;
        }

        public string GetState(int sectorIndex)
        {
            var rawValue = (long)_currentWheel.values[sectorIndex];
            // For example -3 gives "stars_3", and 0 also falls into this branch, giving "stars_0".
            var state = rawValue > 0 ? "COINS" : $"STARS_{Math.Abs(rawValue)}";
            return state.ToLowerInvariant();
        }

        public string GetWinState(int sectorIndex)
        {
            var rawValue = (long)_currentWheel.values[sectorIndex];
            // Same mapping as GetState, except that coin sectors use the "double" state.
            var state = rawValue > 0 ? "double" : $"STARS_{Math.Abs(rawValue)}";
            return state.ToLowerInvariant();
        }

        public string GetSparkleState(int sectorIndex)
        {
            var rawValue = (long)_currentWheel.values[sectorIndex];
            return (rawValue > 0 ? "COINS" : "STARS").ToLowerInvariant();
        }

        public double GetValue(int sectorIndex)
        {
            return _currentWheel.values[sectorIndex];
        }

        public string GetFormatedValue(int sectorIndex)
        {
            return Math.Abs((long)_currentWheel.values[sectorIndex]).ToShortenedString(3, 3, "#.###");
        }

        /// <summary>
        /// An element-wise comparison; on a change the old current becomes previous, otherwise both
        /// stay as they are and false is returned.
        /// </summary>
        public bool TrySetChangedWheelsData(WheelItem relevantWheel)
        {
            var result = false;
            var currentValues = _currentWheel.values;
            var relevantValues = relevantWheel.values;
            if (!currentValues.SequenceEqual(relevantValues))
            {
                _previousWheel = _currentWheel;
                _currentWheel = relevantWheel;

                result = true;
            }

            return result;
        }

        public bool IsSectorChanged(int sectorIndex)
        {
            var previousValue = _previousWheel.values[sectorIndex];
            var currentValue = _currentWheel.values[sectorIndex];
            return !previousValue.IsDoubleEquals(currentValue);
        }
    }
}
