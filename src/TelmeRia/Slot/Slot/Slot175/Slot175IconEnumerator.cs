using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot124;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot175
{
    /// <summary>
    /// Lets a nudged reel yield one extra icon at the enumeration id just past its visible lines, as
    /// Slot205's symbol enumerator (which takes Slot175's nudging) does over the default enumeration.
    /// </summary>
    internal class Slot175IconEnumerator : DefaultIconEnumerator, IIconMovingEnumerator
    {
        private readonly Dictionary<int, Tuple<uint, int>> _nudgedEnumerationIds = new Dictionary<int, Tuple<uint, int>>();
        private readonly Dictionary<int, Tuple<int, int>> _nudgingDirections = new Dictionary<int, Tuple<int, int>>();

        public Slot175IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var iconIndex = mappedWinIndex[reelIndex] == null
                ? -1
                : Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            // The nudged icon is returned only for an id not already mapped to a visible line.
            if (_nudgedEnumerationIds.ContainsKey(reelIndex) && _nudgedEnumerationIds[reelIndex].Item1 == enumerationIndex && iconIndex == -1)
            {
                return _nudgedEnumerationIds[reelIndex].Item2;
            }

            return base.GetNext(reelIndex, enumerationIndex);
        }

        /// <summary>
        /// Turning a reel off drops its pending direction and its extra icon.
        /// </summary>
        public void SetNudgingActive(int reelIndex, bool isActive)
        {
            if (!isActive)
            {
                _nudgedEnumerationIds.Remove(reelIndex);
                _nudgingDirections.Remove(reelIndex);
            }
        }

        /// <summary>
        /// Keeps the direction and the icon that leaves the window, until the reel's win index is mapped.
        /// </summary>
        public void SetNudgingDirection(int reel, int direction, int extraIcon)
        {
            _nudgingDirections.Add(reel, new Tuple<int, int>(direction, extraIcon));
        }

        public override void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            base.SetMappedWinIndex(reel, line, enumerationId);

            if (_nudgingDirections.ContainsKey(reel))
            {
                var directionTuple = _nudgingDirections[reel];
                // Direction 1 points below the bottom line, any other above the top line.
                var tuple = directionTuple.Item1 == 1
                    ? new Tuple<uint, int>(enumerationId + 1 + (uint)line, directionTuple.Item2)
                    : new Tuple<uint, int>(enumerationId - 1 - (uint)(lineCount - line - 1), directionTuple.Item2);
                _nudgedEnumerationIds.Add(reel, tuple);
                _nudgingDirections.Remove(reel);
            }
        }
    }
}
