/*
 * Rewrites the view reels in place: any icon not in the allowed list is swapped for a random
 * allowed one, and allowed icons stay as they are.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221ViewReelsModifier : IViewReelsModifier
    {
        private readonly IList<int> _allowedIcons;
        private readonly Random _random = new Random();

        public Slot221ViewReelsModifier(IList<int> allowedIcons)
        {
            _allowedIcons = allowedIcons;
        }

        public void Modify(List<List<int>> viewReels)
        {
            viewReels.For((reels, reel, line) =>
            {
                if (!_allowedIcons.Contains(reels[reel][line]))
                {
                    // Random.Next excludes its upper bound, so every allowed index can be picked;
                    // the list needs at least one entry.
                    reels[reel][line] = _allowedIcons[(_random.Next(0, _allowedIcons.Count))];
                }
            });
        }
    }
}
