/*
 * A list of stack-item animation controllers that can be queried against a set of stacks.
 * FindSimilar keeps controllers whose stack the injected comparer deems equal to some given stack.
 * FindIntersectionsWith keeps controllers whose stack overlaps some given stack, optionally
 * leaving out the ones FindSimilar would return. Both overloads that take controllers project them
 * to their Stack and delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.CommonInterfaces;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectAnimationControllerCollection : List<IRectStackItemAnimationController>
    {
        private readonly IEqualityComparer<RectLockItLinkStackItem> _comparer;

        public RectAnimationControllerCollection(IEqualityComparer<RectLockItLinkStackItem> comparer)
        {
            _comparer = comparer;
        }

        public IList<IRectStackItemAnimationController> FindSimilar(IList<IRectStackItemAnimationController> items) => 
            FindSimilar(items.Select(i => i.Stack).ToList());

        public IList<IRectStackItemAnimationController> FindSimilar(IList<RectLockItLinkStackItem> items)
        {
            var ret = new List<IRectStackItemAnimationController>();
            foreach (var controller in this)
            {
                // Results keep this collection's order, and a controller is added once even when
                // several items match it.
                if (items.Any(i => _comparer.Equals(i, controller.Stack)))
                    ret.Add(controller);
            }
            return ret;
        }

        public IList<IRectStackItemAnimationController> FindIntersectionsWith(IList<IRectStackItemAnimationController> items, bool excludeEquals) => 
            FindIntersectionsWith(items.Select(i => i.Stack).ToList(), excludeEquals);

        public IList<IRectStackItemAnimationController> FindIntersectionsWith(IList<RectLockItLinkStackItem> items, bool excludeEquals)
        {
            var ret = new List<IRectStackItemAnimationController>();
            // With excludeEquals, controllers whose stack equals one of the items are dropped from
            // the result even if they also intersect it.
            var similar = excludeEquals
                ? FindSimilar(items)
                : new List<IRectStackItemAnimationController>();
            foreach (var controller in this)
            {
                if (items.Any(i => i.HaveIntersection(controller.Stack)) && !similar.Contains(controller))
                    ret.Add(controller);
            }
            return ret;
        }
    }
}
