/*
 * Holds one sticky icon on the reels: its fixed icon index, a price that can change, and the UI
 * control that shows it.
 */
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    internal class Slot252StickedIcon
    {
        public IconIndex Icon { get; }
        public double Price { get; set; }
        public Slot252StickyIconUiControl IconScene { get; set; }

        public Slot252StickedIcon(IconIndex icon)
        {
            Icon = icon;
        }
    }
}
