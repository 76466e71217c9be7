using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot242.CashIcons
{
    /// <summary>
    /// Slot 242's cash icons controller (also used by 252, 253, 262, 264, 278 and 287): one plain
    /// cash item per registered icon, its price shown at the current bet.
    /// </summary>
    public class Slot242IconsValueProvider : CashIconsController<CashIconItem>
    {
        protected override CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix)
        {
            return new CashIconItem(iconId, text, price, prefix);
        }
    }
}
