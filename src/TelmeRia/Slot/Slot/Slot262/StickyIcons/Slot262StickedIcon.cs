/*
 * Plain data holder pairing a stuck icon's index and price with its UI control.
 */
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons
{
    internal class Slot262StickedIcon
    {
        public IconIndex Icon { get; set; }

        public double Price { get; set; }
        
        public Slot262StickyIconUiControl IconScene { get; set; }
    }
}
