using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    /// <summary>
    /// One slot 221 cash icon (active or its inactive duplicate) with the price texts of its views.
    /// </summary>
    public class Slot221CashIconItem : CashIconItem
    {
        public Slot221CashIconItem(int iconId, IList<GameComponent> texts, double price, string prefix)
            : base(iconId, texts, price, prefix)
        {
        }
    }
}
