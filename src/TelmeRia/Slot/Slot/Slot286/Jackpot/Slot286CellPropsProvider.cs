/*
 * Supplies the shifted-counter cell properties for this slot's jackpot counters, with the default
 * kerning set to 1.
 */
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286CellPropsProvider
    {
        public CellPropsProvider GetCellPropsProvider()
        {
            return new CellPropsProvider() // set default kerning
                .WithDefaultKerning(1f);
        }
    }
}
