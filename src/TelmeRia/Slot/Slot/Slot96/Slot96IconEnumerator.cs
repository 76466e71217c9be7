/*
 * Icon enumerator that makes a chosen set of reels repeat one icon. The lowest chosen reel draws
 * normally and remembers its icon, and the other chosen reels return that icon, so they must be
 * enumerated after it. For example, with reels {2,3,4}, if reel 2 draws icon 5, reels 3 and 4 also
 * return 5.
 */
using ReelsEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot96
{
    class Slot96IconEnumerator : DefaultIconEnumerator
    {
        private List<Int32> _reels = new List<Int32>();
        private Int32 _doublesIconIndex;
        private Int32 _firstSpecificReel;

        public Slot96IconEnumerator(Int32 reelCount, Int32 lineCount) : base(reelCount, lineCount)
        {
        }

        public void SetSpecificReels(IEnumerable<Int32> reels)
        {
            _reels = new List<Int32>(reels);
            if (_reels.Count > 0)
            {
                _firstSpecificReel = _reels.Min();
            }
        }

        public void ResetSpecificReels()
        {
            _reels.Clear();
            _doublesIconIndex = -1;
            _firstSpecificReel = -1;
        }

        public override Int32 GetNext(Int32 reelIndex, UInt32 enumerationIndex)
        {
            if (_reels.Contains(reelIndex))
            {
                if (reelIndex == _firstSpecificReel)
                {
                    Int32 iconIndex = base.GetNext(reelIndex, enumerationIndex);
                    _doublesIconIndex = iconIndex;
                    return iconIndex;
                }

                // Only a positive remembered icon is repeated; a value of 0, or -1 after a reset,
                // falls back to the normal draw.
                if(_doublesIconIndex > 0)
                {
                    return _doublesIconIndex;
                }
            }

            return  base.GetNext(reelIndex, enumerationIndex);
        }
    }
}
