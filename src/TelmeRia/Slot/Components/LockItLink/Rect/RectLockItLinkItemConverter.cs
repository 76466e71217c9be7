/*
 * Turns a LockItLinkStackItem into a rectangular stack item. It maps each flat position to a reel
 * and line cell and builds a bounding rectangle from them, keeping a copy of the positions and the
 * reward.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectLockItLinkItemConverter : IStackItemConverter<RectLockItLinkStackItem>
    {
        private readonly int _reelCount;

        public RectLockItLinkItemConverter(int reelCount)
        {
            _reelCount = reelCount;
        }

        public RectLockItLinkStackItem Convert(LockItLinkStackItem source)
        {
            var indxes = new List<IconIndex>();
            foreach (var pos in source.positions)
            {
                var reel = pos % _reelCount;
                var line = pos / _reelCount;
                indxes.Add(new IconIndex(reel, line, 0));
            }

            var result = new RectLockItLinkStackItem
            {
                Positions = new List<int>(source.positions),
                Reward = source.reward
            };

            // First is the lowest reel, then the lowest line, and last is the highest of each.
            // Positions {6, 7, 11, 12} on 5 reels give bounds at (1, 1) sized 2 by 2. Empty
            // positions make First throw.
            var first = indxes.OrderBy(i => i.Reel).ThenBy(i => i.Line).First();
            var last = indxes.OrderByDescending(i => i.Reel).ThenByDescending(i => i.Line).First();

            result.Bounds = new Monosyne.Rectangle(first.Reel, first.Line, last.Reel - first.Reel + 1, last.Line - first.Line + 1);

            return result;
        }
    }
}
