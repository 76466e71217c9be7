/*
 * Holds a sticky icon's identity, bet price and scene node, plus a comparer that matches entries
 * by icon alone, so hash-based collections keep one entry per icon.
 */
namespace TelmeRia.Slot.Slot.Slot242.Sticky {
    using TelmeRia.Core.BaseGame;
    using Monosyne.Scene.V3;
    using System;
    using System.Collections.Generic;

    public class Slot242StickedIcon {
        //小图标
        public IconIndex Icon { get; set; }
        //图标下注价格
        public double Price { get; set; }
        //小图标对应场景
        public AbstractNode IconScene { get; set; }
        public Slot242StickedIcon(IconIndex icon) {
            this.Icon = icon;
        }
        /// <summary>
        /// These two-argument methods don't override object's members, so default equality on this
        /// class still compares references.
        /// </summary>
        public bool Equals(Slot242StickedIcon current, Slot242StickedIcon other) {
            return current.Icon.Equals(other.Icon);
        }
        public int GetHashCode(Slot242StickedIcon obj) {
            return obj.Icon.GetHashCode();
        }
    }

    /// <summary>
    /// Price and IconScene are ignored, so entries with the same icon but different prices count as
    /// duplicates.
    /// </summary>
    class Slot242StickedIconComparer : System.Collections.Generic.IEqualityComparer<Slot242StickedIcon> {
        public bool Equals(Slot242StickedIcon current, Slot242StickedIcon other) {
            // A null argument throws here rather than returning false.
            return current.Icon.Equals(other.Icon);
        }
        public int GetHashCode(Slot242StickedIcon obj) {
            return obj.Icon.GetHashCode();
        }
    }
}
