/*
 * Picks which reel cells to highlight for a random collectible progress after each spin. The
 * finder remembers the last progress value; when it grows, it asks the range helper for that many
 * distinct random cell indexes. Each index becomes a reel, a line and the symbol shown there in
 * the spin's view reels. Initialize must run first, since it reads the starting progress and the
 * grid size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using static System.Linq.Enumerable;

namespace TelmeRia.Slot.Components.ProgressPanel.IconsFinders
{
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    public class RandomIconsRangeHelper
    {
        private readonly int _startIconId;
        private readonly int _maxIconId;
        private readonly int _iconsCount;

        private readonly Random _random = new Random();

        public RandomIconsRangeHelper(int startIconId, int iconsCount)
        {
            _startIconId = startIconId;
            _iconsCount = iconsCount;
            _maxIconId = _startIconId + iconsCount;
        }

        /// <summary>
        /// Draws until count distinct ids in [start, start + iconsCount) are collected. When count
        /// is larger than the range, or is zero or negative, the list comes back empty.
        /// </summary>
        public IList<int> GetRandomIcons(int count)
        {
            IList<int> result = new List<int>();
            if (count <= _iconsCount)
            {
                while (result.Count < count)
                {
                    int icon = _random.Next(_startIconId, _maxIconId);
                    if (!result.Contains(icon))
                    {
                        result.Add(icon);
                    }
                }
            }
            return result;
        }
    }

    public class RandomIconsFinder : IProgressIconsFinder
    {
        protected ResponseWrapper _responseWrapper;
        protected int _currentProgress;

        protected RandomIconsRangeHelper _helper;
        protected int _slotColumns;

        public IList<IconIndex> FindIcons(ProgressiveState progressiveState)
        {
            int value = progressiveState.currentProgress;
            // If there is no gain since the last call, the result is an empty array and the stored
            // progress is left as it is.
            if (value == _currentProgress)
            {
                return new IconIndex[0].ToArray();
            }

            SpinResult spinResult = _responseWrapper.SpinResult;
            int gainedIconsCount = value - _currentProgress;
            _currentProgress = value;

            return _helper
                      .GetRandomIcons(gainedIconsCount)
                      .Select(index => new { reel = index % _slotColumns, line = index / _slotColumns })
                     .Select(icon => new IconIndex(icon.reel, icon.line, spinResult.viewReels[icon.line][icon.reel], false))
                     .ToArray();
        }

        public virtual void Initialize(MachineEnvironment machineEnvironment)
        {
            _responseWrapper = machineEnvironment.ResponseWrapper;
            ProgressiveState progressiveState = GetProgressiveState(_responseWrapper.GameResponse.lastSpinResult);
            _currentProgress = progressiveState.currentProgress;
            _slotColumns = machineEnvironment.SlotParams.ReelCount;
            int total = _slotColumns * machineEnvironment.SlotParams.LineCount;
            _helper = new RandomIconsRangeHelper(0, total);
        }

        public static ProgressiveState GetProgressiveState(SpinResult spinResult)
        {
            // First throws if the spin has no progressive state of this type.
            return spinResult.progressiveStates.First(x => x.progressiveType == "RANDOM_COLLECTIBLE");
        }
    }
}
