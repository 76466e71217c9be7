/*
 * Swaps every wild icon id (24) for a random ordinary icon id before reel data reaches the default
 * enumerator, both for win tapes and for the initial reels. The replacement is chosen again each
 * time, so the same wild can show as different icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot185
{
    internal class Slot185IconEnumerator : DefaultIconEnumerator
    {
        private const int OrdinaryIconStartId = 4;
        private const int OrdinaryIconEndId = 10;
        private const int WildIconId = 24;

        private readonly Random _random = new();

        public Slot185IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // The tapes are copied to a list, so the caller's sequence is not changed.
            var iconsList = tapes.ToList();
            // replace wild icons
            ReplaceWildIcons(reel, iconsList);
            
            base.SetWinTapes(reel, iconsList);
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            for (int i = 0; i < initialReels.Count; i++)
            {
                // The initial reel lists are changed in place, so the caller's lists lose their
                // wild ids too.
                ReplaceWildIcons(i, initialReels[i]);
            }
            
            base.SetInitialReels(initialReels);
        }

        private void ReplaceWildIcons(int reel, List<int> icons)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                if (icons[i] == WildIconId)
                {
                    // The upper bound of Random.Next is exclusive, so replacements range from 4 to
                    // 9 and id 10 is never chosen.
                    icons[i] = _random.Next(OrdinaryIconStartId, OrdinaryIconEndId);
                }
            }
        }
    }
}
