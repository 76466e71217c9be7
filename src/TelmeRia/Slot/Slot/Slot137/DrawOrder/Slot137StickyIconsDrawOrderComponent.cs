/*
 * Sorts icons into draw order for Slot137's sticky-icon layer and plugs that ordering into the
 * multi-engine draw-order component through its comparer factory. Icons with the dollar-sign id
 * come last, then icons whose id is in the sticky list, and the rest use the base comparer's
 * order. Ties inside either special group fall back to the default icon comparison.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot137.DrawOrder
{
    internal class Slot137StickyIconsComparer : StickyIconsComparer
    {
        private const int DollarSignIcon = 1;

        public Slot137StickyIconsComparer(IList<int> upperDrawOrderIcons, IList<int> stickyIndexes)
            : base(upperDrawOrderIcons, stickyIndexes)
        {
        }
        /// <summary>
        /// Precedence example: a dollar-sign icon against a sticky icon returns 1, and a sticky
        /// icon against a plain one also returns 1, so each group sorts after the groups below it.
        /// </summary>
        public override int Compare(IconsInfo a, IconsInfo b)
        {
            bool aIsDollarSign = a.Id == DollarSignIcon;
            bool bIsDollarSign = b.Id == DollarSignIcon;
            if (aIsDollarSign && bIsDollarSign)
            {
                return DefaultIconsComparer.CompareTo(a, b);
            }
            else if (aIsDollarSign)
            {
                return 1;
            }
            else if (bIsDollarSign)
            {
                return -1;
            }

            // Membership is tested by icon id against the sticky list, not by position.
            bool aIsInStopReels = _stickyIndexes.Contains(a.Id);
            bool bIsInStopReels = _stickyIndexes.Contains(b.Id);
            if (aIsInStopReels && bIsInStopReels)
            {
                return DefaultIconsComparer.CompareTo(a, b);
            }
            else if (aIsInStopReels)
            {
                return 1;
            }
            else if (bIsInStopReels)
            {
                return -1;
            }
            else
            {
                return base.Compare(a, b);
            }
        }
    }

    internal class Slot137StickyIconsDrawOrderComponent : MultiEngineStickyIconsDrawOrderComponent
    {
        /// <summary>
        /// Passes the icon list and the sticky ids through to the base; the override below is the
        /// only change.
        /// </summary>
        public Slot137StickyIconsDrawOrderComponent(List<int> icons, params int[] stickyIndexes)
            : base(icons, stickyIndexes)
        {
        }

        protected override IComparer<IconsInfo> CreateStickyIconsComparer(IList<int> upperDrawOrderIcons, IList<int> stickyIndexes)
        {
            return new Slot137StickyIconsComparer(upperDrawOrderIcons, stickyIndexes);
        }
    }
}
