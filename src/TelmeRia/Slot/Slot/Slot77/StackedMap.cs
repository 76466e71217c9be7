/*
 * Tracks, per reel, how far each stacked icon runs past the visible window, so that enumeration
 * ids just beyond a win line can be mapped to that icon. SetWinTapes must be called first for a
 * reel: it clears the reel's map and, for each configured stacked icon sitting at the first or
 * last visible cell, works out how many cells of its minimum length are missing on that side.
 * SetMappedWinIndex then records mapped ids next to the enumeration id of the first or last line.
 * GetNext reads them back, giving -1 when there is no mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot77
{
    /// <summary>
    /// Handles mapping of overstacked and understacked win lines to
    /// own indexes so that they won't be confused with same lines.
    /// </summary>
    internal class StackedMap
    {
        private readonly DefaultGraphicsSlotParams _slotParams;
        /// <summary>
        /// One array per reel, each holding its own StackedInfo for every configured stacked icon,
        /// so overflow counts are kept apart per reel.
        /// </summary>
        private readonly StackedInfo[][] _stackedInfo;
        private readonly Dictionary<uint, int>[] _stackedMaps;

        public StackedMap(DefaultGraphicsSlotParams slotParams)
        {
            _slotParams = slotParams;
            _stackedInfo = new StackedInfo[slotParams.ReelCount][];
            _stackedMaps = new Dictionary<uint, int>[slotParams.ReelCount];
            // slotParams must implement IStackedIconsSlotParams, or this cast throws
            // InvalidCastException.
            var p = (IStackedIconsSlotParams) slotParams;
            for (int i = 0; i < _stackedInfo.Length; i++)
            {
                _stackedInfo[i] = new StackedInfo[p.StackedIcons.Count];
                for (int j = 0; j < p.StackedIcons.Count; j++)
                {
                    var d = p.StackedIcons[j];
                    _stackedInfo[i][j] = new StackedInfo(d.IconIndex, d.Length);
                }
            }
        }

        public int GetNext(int reel, uint enumerationId)
        {
            return _stackedMaps[reel] != null && _stackedMaps[reel].TryGetValue(enumerationId, out var icon) ? icon : -1;
        }

        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // The tape must hold at least one icon, since its first and last entries are read.
            var t = tapes as int[] ?? tapes.ToArray();
            _stackedMaps[reel] = null;
            foreach (var s in _stackedInfo[reel])
            {
                s.OutOfTop = 0;
                s.OutOfBottom = 0;
                if(s.IconId == t[0])
                    s.OutOfTop = Math.Max(s.MinSize-Count(t, s.IconId, true), 0);

                if(s.IconId == t[t.Length-1])
                    s.OutOfBottom = Math.Max(s.MinSize-Count(t, s.IconId, false), 0);
            }
        }

        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            if (line == 0)
                MapOverstack(reel, enumerationId, true);

            if (line == _slotParams.LineCount - 1)
                MapOverstack(reel, enumerationId, false);
        }

        private void MapOverstack(int reel, uint enumerationId, bool top)
        {
            int count = 0;
            // count is set inside the predicate, so once a match is found it holds that icon's
            // overflow; only the first icon with overflow on the chosen side is mapped.
            var info = _stackedInfo[reel].FirstOrDefault(x => (count = top ? x.OutOfTop : x.OutOfBottom)>0);
            if (info != null)
            {
                if (_stackedMaps[reel]==null)
                    _stackedMaps[reel] = new Dictionary<uint, int>(count);
                // Top adds ids enumerationId+1 up to +count and bottom subtracts them: count 2 and
                // id 10 give 11 and 12 for top, 9 and 8 for bottom. Repeated keys are overwritten.
                for (uint id = 1; id <= count; id++) _stackedMaps[reel][(uint)(enumerationId + (top ? id : -id))] = info.IconId;
            }
        }
        
        /// <summary>
        /// Counts equal icons in an unbroken run from the start (down true) or from the end,
        /// stopping at the first other icon: [5,5,2,5] with icon 5 gives 2 from the start and 1
        /// from the end.
        /// </summary>
        private static int Count(IList<int> reel, int icon, bool down)
        {
            int count = 0;
            for (int i = 0; i < reel.Count; i++)
            {
                if (reel[down? i : reel.Count - i - 1] != icon)
                    break;                
                count++;
            }
            return count;
        }
        
        private class StackedInfo
        {
            public readonly int IconId;
            /// <summary>
            /// Taken from the configured stack Length; a run shorter than this at a tape edge
            /// leaves an overflow.
            /// </summary>
            public readonly int MinSize;
            public int OutOfTop;
            public int OutOfBottom;

            public StackedInfo(int iconId, int minSize)
            {
                MinSize = minSize;
                IconId = iconId;
            }
        }

    }
}
