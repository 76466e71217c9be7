/*
 * Orders icons for drawing by their position in the upper draw order list, so a later position
 * draws above an earlier one. Icons with the same position, or two Slot109 high icons, fall back
 * to the base comparison.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot109
{
    internal class Slot109UpperOrderedIconsComparer : UpperOrderedIconsComparer
    {
        private readonly IList<int> _highIcons;

        public Slot109UpperOrderedIconsComparer(IList<int> highIcons, IList<int> upperDrawOrderIcons)
            : base(upperDrawOrderIcons)
        {
            _highIcons = highIcons;
        }

        public override int Compare(IconsInfo a, IconsInfo b)
        {
            var upperIndexA = _upperDrawOrderIcons.IndexOf(a.Id);
            var upperIndexB = _upperDrawOrderIcons.IndexOf(b.Id);

            // IndexOf returns -1 for unlisted ids, so an unlisted icon sorts before any listed
            // one. Two high icons are compared by CompareTo even when their list positions differ.
            return upperIndexA == upperIndexB || _highIcons.Contains(a.Id) && _highIcons.Contains(b.Id)
                ? CompareTo(a, b)
                : upperIndexA > upperIndexB
                    ? 1
                    : -1;
        }
    }
}
