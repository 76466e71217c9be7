/*
 * Replaces random wild icons (ids 14 and 15) with random ordinary icons before the base enumerator
 * receives the initial reels or the win tapes.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot113
{
    internal class Slot113IconEnumerator : DefaultIconEnumerator
    {
        public Slot113IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Copies the tapes into a new list so the replacement does not change the caller's
            // sequence.
            var winTapes = tapes.ToList();

            ReplaceWildIcons(reel, winTapes);
            base.SetWinTapes(reel, winTapes);
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            for (var i = 0; i < initialReels.Count; i++)
            {
                var reel = initialReels[i];
                // Each reel list is edited in place, so the caller's initialReels also ends up
                // holding the replaced icons.
                ReplaceWildIcons(i, reel);
            }

            base.SetInitialReels(initialReels);
        }

        private void ReplaceWildIcons(int reel, List<int> icons)
        {
            for (var i = 0; i < icons.Count; i++)
            {
                var icon = icons[i];

                if (icon == Slot113Helper.RandomWildStickyIconId || icon == Slot113Helper.RandomWildReelStickyIconId)
                {
                    // Each wild position gets its own random pick, so two wilds on one reel may
                    // become different icons.
                    icons[i] = RandomUtils.Next(Slot113Helper.OrdinaryIconStartId, Slot113Helper.OrdinaryIconEndId);
                }
            }
        }
    }
}
