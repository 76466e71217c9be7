/*
 * Decides when two IconIndex values count as the same reel cell. Reel and Line must match. When a
 * transition id is set, a pair is also treated as different if the first index's DrawableIndex is
 * at or above that id and the second's is below it.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    public class IconsIndexesComparer : IEqualityComparer<IconIndex>
    {
        private readonly int _transitionIconId;
        /// <summary>
        /// A value of -1 turns off the DrawableIndex check, so only coordinates are compared.
        /// </summary>
        public IconsIndexesComparer(int transitionIconId = -1)
        {
            _transitionIconId = transitionIconId;
        }

        public bool Equals(IconIndex current, IconIndex other)
        {
            var isCoordEqual = current.Reel == other.Reel && current.Line == other.Line;
            if (_transitionIconId == -1)
                return isCoordEqual;
            
            var currentIndex = current.DrawableIndex;
            var otherIndex = other.DrawableIndex;
            
            // The check is one-directional: current at 7 and other at 3, with id 5, gives not
            // equal, but swapping them gives equal.
            var isTransition = currentIndex >= _transitionIconId && otherIndex < _transitionIconId;
            return isCoordEqual && !isTransition;
        }
        
        public int GetHashCode(IconIndex obj)
        {
            // Uses only Reel and Line, so any two indexes this comparer calls equal get the same
            // hash.
            return (obj.Reel.GetHashCode() + obj.Line.GetHashCode()) * 255;
        }
    }
}
