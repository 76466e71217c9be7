/*
 * Registers cash icons with their prices, takes bet updates and applies multipliers. The covariant
 * generic form lets a controller of a derived item type pass as
 * ICashIconsController<CashIconItem>.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.Components
{
    public interface ICashIconsController
    {
        void RegisterIcon(IIconModel iconModel, int iconId, double iconPrice);
        void UpdateBet(double bet);
        void ApplyMultiplier(IList<int> icons, long bet, int multiplier);
    }
    
    public interface ICashIconsController<out TItem> : ICashIconsController where TItem : CashIconItem
    {
        IEnumerable<TItem> Icons { get; }
    }
}
