/*
 * Picks a run of fake reel icon values for a given reel size, starting at a random position and
 * wrapping around the matching variant's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.LockItLink.Config;

namespace TelmeRia.Slot.Slot.Slot190
{
    public class Slot190FakeReelSelector
    {
        private readonly IList<RectFakeReelItem> _fakeReelsVariants;
        private readonly Random _random = new Random();

        public Slot190FakeReelSelector(IList<RectFakeReelItem> fakeReels)
        {
            _fakeReelsVariants = fakeReels;
        }

        public IList<int> SelectFakeReels(Monosyne.Size size, int itemsCount)
        {
            // Uses the first variant whose ReelSize equals the requested size; First throws
            // InvalidOperationException if none matches.
            var reelItemsValues = _fakeReelsVariants.First(i => i.ReelSize.Equals(size)).Reels;
            // Random.Next excludes the upper bound, so the start can be any index in the list.
            var startIndex = _random.Next(0, reelItemsValues.Count);
            var counter = 0;

            var selectedItemIndex = startIndex;
            var result = new List<int>();
            while (counter < itemsCount)
            {
                result.Add(reelItemsValues[selectedItemIndex]);
                // Wraps to index 0 after the last element. With 4 values, start index 2 and 5
                // items, the indexes taken are 2, 3, 0, 1, 2.
                if (@selectedItemIndex == reelItemsValues.Count - 1)
                {
                    selectedItemIndex = 0;
                }
                else
                {
                    selectedItemIndex++;
                }
                counter++;
            }

            return result;
        }
    }
}
