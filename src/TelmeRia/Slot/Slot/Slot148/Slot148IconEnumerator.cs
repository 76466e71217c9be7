/*
 * Replaces the server's placeholder icons (28, 29 and 30) in every column before the base
 * enumerator stores them. Initial reels are edited in place. Each win tape is copied to an array
 * first, and that array is both edited and passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot148
{
    public class Slot148IconEnumerator : DefaultIconEnumerator
    {
        public Slot148IconEnumerator(int reelCount, int lineCount)
            : base(reelCount, lineCount)
        {
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            foreach (var reel in initialReels)
            {
                ReplaceIcons(reel);
            }

            base.SetInitialReels(initialReels);
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // ToArray makes a writable copy, so any IEnumerable can be edited, including one that
            // is read-only or lazy.
            var tapesArray = tapes.ToArray();
            ReplaceIcons(tapesArray);

            base.SetWinTapes(reel, tapesArray);
        }

        /// <summary>
        /// Each placeholder is replaced by its own random pick. All other icons are left unchanged.
        /// </summary>
        private void ReplaceIcons(IList<int> icons)
        {
            for (var i = 0; i < icons.Count; i++)
            {
                if (Slot148Constants.ServerFakeIcons.Contains(icons[i]))
                {
                    // Each pick uses start id 7 and count 6.
                    icons[i] = RandomIconHelper.GetRandomIconByAmount(Slot148Constants.StartLowIconId, Slot148Constants.LowIconsCount);
                }
            }
        }
    }
}
