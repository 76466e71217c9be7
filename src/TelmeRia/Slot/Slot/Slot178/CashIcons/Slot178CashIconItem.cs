using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot178.CashIcons
{
    /// <summary>
    /// The cash icon item that Slot178IconsValueProvider (and the machines built on it) creates for
    /// each registered icon: the price times the bet, after the prefix.
    /// </summary>
    public class Slot178CashIconItem : CashIconItem
    {
        public Slot178CashIconItem(int iconId, IList<GameComponent> texts, double price, string prefix)
            : base(iconId, texts, price, prefix)
        {
        }
    }
}
