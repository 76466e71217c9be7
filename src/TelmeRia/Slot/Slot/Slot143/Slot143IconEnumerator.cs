/*
 * Icon enumerator for the nudging reels. It serves icons like the default enumerator, but for a
 * reel being nudged it overrides the icons inside an enumeration range, so the strip that scrolls
 * in is filled with fixed ids. Per-reel state is set in order: SetNudgingActive(true) and
 * SetNudgingDirection before the stop, then SetMappedWinIndex computes the range, and
 * SetNudgingActive(false) clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot124;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143IconEnumerator : DefaultIconEnumerator, IIconMovingEnumerator
    {
        private readonly IList<bool> _nudgings;
        private readonly Dictionary<int, Tuple<uint, uint>> _nudgedEnumerationIds = new Dictionary<int, Tuple<uint, uint>>();
        private readonly Dictionary<int, int> _nudgingDirections = new Dictionary<int, int>();
        private readonly ThorRangeHelper _thorRangeHelper;
        public Slot143IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
            _nudgings = new List<bool>(Enumerable.Repeat(false, reelCount));
            _thorRangeHelper = new ThorRangeHelper();
        }

        public void SetNudgingActive(int reelIndex, bool isActive)
        {
            // Turning any reel off clears the ranges and directions of every reel, not only this
            // one.
            _nudgings[reelIndex] = isActive;
            if (!isActive)
            {
                _nudgedEnumerationIds.Clear();
                _nudgingDirections.Clear();
            }
        }

        public override int GetNext(int reelIndex, uint enumerationId)
        {
            // A mapped win position takes priority; otherwise the id picks a spin-strip group by
            // modulo. With no strips, or a reel outside the chosen group, 0 is returned.
            if(spinedReels.Count > 0)
            {
                var windex = -1;
                if(mappedWinIndex[reelIndex] != null)
                {
                    windex = Array.FindIndex<uint>(mappedWinIndex[reelIndex], arg => arg == enumerationId );
                }
                if(windex != -1)
                {
                    var w = winTapes[reelIndex][windex];
                    return GetNext(reelIndex, enumerationId, w);
                }
                var group = (int)(enumerationId % spinedReels.Count);
                if(reelIndex < spinedReels[group].Count)
                {
                    var r = spinedReels[group][reelIndex];
                    return GetNext(reelIndex, enumerationId, r);
                }
            }
            return 0;
        }

        private int GetNext(int reelIndex, uint enumerationId, int result)
        {
            if(!_nudgedEnumerationIds.TryGetValue(reelIndex, out var ids))
            {
                return result;
            }
            // Inside the open range, with both ends excluded, any icon that is not a nudging icon
            // becomes 13. The last id before the upper end becomes 17 instead when the direction
            // is positive, and results outside the range pass unchanged.
            if(enumerationId > ids.Item1 && enumerationId < ids.Item2 && !Slot143Constants.FsNudgingIcons.Contains(result))
            {
                if(_nudgingDirections[reelIndex] > 0 && enumerationId == ids.Item2 - 1)
                {
                    return 17;
                }
                return 13;
            }
            return result;
        }

        public void SetNudgingDirection(int reel, int direction)
        {
            // Uses Add, so the reel must not already have a direction.
            _nudgingDirections.Add(reel, direction);
        }

        public override void SetMappedWinIndex(int reelIndex, int line, uint enumerationId)
        {
            base.SetMappedWinIndex(reelIndex, line, enumerationId);
            // For a nudging reel the direction must already be set, because it is read from the
            // dictionary to build the range.
            if (_nudgings[reelIndex])
            {
                _nudgedEnumerationIds[reelIndex] = _thorRangeHelper.GetThorRange(line, enumerationId, _nudgings[reelIndex], _nudgingDirections[reelIndex], reelIndex);
            }
        }
    }
}
