/*
 * Treats two stacks as equal when their bounding rectangles match, whatever their positions or
 * rewards.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectLockItLinkStackItemComparer : IEqualityComparer<RectLockItLinkStackItem>
    {
        public bool Equals(RectLockItLinkStackItem x, RectLockItLinkStackItem y)
        {
            // A null on either side, even on both, compares unequal.
            if (x == null || y == null)
                return false;

            return x.Bounds.Equals(y.Bounds);
        }

        public int GetHashCode(RectLockItLinkStackItem obj)
        {
            return obj.Bounds.GetHashCode();
        }
    }
}
