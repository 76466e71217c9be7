/*
 * Compares sticked icons by icon index alone and ignores price and UI control, so a hash set or
 * lookup built with this comparer keeps one entry per icon.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    internal class Slot252StickedIconComparer : IEqualityComparer<Slot252StickedIcon>
    {
        public bool Equals(Slot252StickedIcon current, Slot252StickedIcon other)
        {
            return current.Icon.Equals(other.Icon);
        }

        public int GetHashCode(Slot252StickedIcon obj)
        {
            return obj.Icon.GetHashCode();
        }
    }
}
