/*
 * Orders icons for drawing. Icons in the reverse list always sort after all other icons, and two
 * reverse icons are compared in swapped order. All remaining pairs fall back to the base comparer,
 * which is built with the upper-draw-order list.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoIconsComparer : DefaultIconsComparer
    {
        private readonly List<int> _reverseIcons;

        public RhinoIconsComparer(List<int> reverseIcons, List<int> upperDrawOrderIcons) : base(upperDrawOrderIcons)
        {
            _reverseIcons = reverseIcons;
        }
        
        /// <inheritdoc />
        public override int Compare(IconsInfo a, IconsInfo b)
        {
            var icon1Reverse = _reverseIcons.Contains(a.Id);
            var icon2Reverse = _reverseIcons.Contains(b.Id);

            // Both sides are reverse icons, so the base comparison runs with the arguments
            // swapped, inverting their usual order.
            if (icon1Reverse & icon2Reverse)
            {
                return CompareTo(b, a);
            }

            // Exactly one side is a reverse icon. It is placed after the other, whatever the base
            // rules would say.
            if (icon1Reverse)
            {
                return 1;
            }

            if (icon2Reverse)
            {
                return -1;
            }

            return base.Compare(a, b);
        }
    }
}
