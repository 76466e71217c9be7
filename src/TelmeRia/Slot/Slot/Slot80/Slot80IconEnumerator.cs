/*
 * Keeps BANANA_PEEL_WILD_INDEX off the reel tapes by replacing each such id with a random id
 * before the base enumerator stores win tapes or initial reels. Win tapes are copied first, so the
 * caller's sequence is untouched, while initial reels are changed in place.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System;
    using System.Collections.Generic;

    using ReelsEngine;

    internal class Slot80IconEnumerator : DefaultIconEnumerator
    {
        #region Constants

        private const int START_ICON_INDEX = 3;
        private const int END_ICON_INDEX = 11;

        #endregion

        /// <summary>
        /// Static, so all instances share one generator.
        /// </summary>
        private static readonly Random _rnd = new Random();

        public Slot80IconEnumerator(int reelCount, int lineCount)
            : base(reelCount, lineCount)
        {
        }

        private static int GetRandimLowIconIndex()
        {
            // The upper bound is exclusive, so results range from 3 to 10.
            return _rnd.Next(START_ICON_INDEX, END_ICON_INDEX);
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var icons = new List<int>(tapes);

            for (var i = 0; i < icons.Count; i++)
            {
                CheckForIconsTransformed(icons, i);
            }

            base.SetWinTapes(reel, icons);
        }

        private static void CheckForIconsTransformed(IList<int> icons, int i)
        {
            if (Slot80Constants.BANANA_PEEL_WILD_INDEX == icons[i])
            {
                icons[i] = GetRandimLowIconIndex();
            }
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            foreach (var reel in initialReels)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    CheckForIconsTransformed(reel, i);
                }
            }

            base.SetInitialReels(initialReels);
        }
    }
}
