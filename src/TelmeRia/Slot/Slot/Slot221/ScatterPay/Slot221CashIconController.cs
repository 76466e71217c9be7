using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    /// <summary>
    /// Keeps the slot 221 cash icon items and shows their cash at the current bet.
    /// </summary>
    public class Slot221CashIconController : CashIconsController<Slot221CashIconItem>
    {
        protected override Slot221CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix)
        {
            return new Slot221CashIconItem(iconId, text, price, prefix);
        }
    }
}
