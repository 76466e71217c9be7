/*
 * Holds the state of one sticky icon: its position, price, pairing and jackpot flags, and the two
 * scenes that display it. Icons are visible by default. The comparer treats two entries as equal
 * when their IconIndex values are equal and ignores all other properties.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    internal class Slot264StickedIcon
    {
        public IconIndex Icon { get; set; }

        public double Price { get; set; }

        public bool HasPair { get; set; }

        public bool IsSingleJackpot { get; set; }

        public IList<int> CombinedIconsList { get; set; }

        public Slot264StickyIconUiControl StickyIconScene { get; set; }

        public Slot264StickyIconUiControl FlyingIconScene { get; set; }

        public bool IsVisible { get; set; } = true;

        public Slot264StickedIcon(IconIndex icon)
        {
            Icon = icon;
        }
    }

    /// <summary>
    /// Equals and GetHashCode both use only Icon, so hash-based collections using this comparer
    /// keep one entry per icon position.
    /// </summary>
    internal class Slot264StickedIconComparer : IEqualityComparer<Slot264StickedIcon>
    {
        public bool Equals(Slot264StickedIcon current, Slot264StickedIcon other)
        {
            return current.Icon.Equals(other.Icon);
        }

        public int GetHashCode(Slot264StickedIcon obj)
        {
            return obj.Icon.GetHashCode();
        }
    }
}
