/*
 * Holds a stack's grid positions, bounding rectangle and reward. HaveIntersection is true when two
 * stacks share at least one position.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectLockItLinkStackItem
    {
        public IList<int> Positions { get; set; }

        public Rectangle Bounds { get; set; }

        public double Reward { get; set; }

        public bool HaveIntersection(RectLockItLinkStackItem other)
        {
            return Positions.Intersect(other.Positions).Any();
        }
    }
}
