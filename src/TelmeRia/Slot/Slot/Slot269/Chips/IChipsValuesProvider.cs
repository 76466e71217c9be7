/*
 * Chip values by int key, a total per position, and min and max bounds for green and blue chips.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot269.Chips
{
    public interface IChipsValuesProvider
    {
        IDictionary<int, long> GetChipValues();
        long GetTotalValue(int position);
        long GetGreenMinValue();
        long GetGreenMaxValue();
        long GetBlueMinValue();
        long GetBlueMaxValue();
    }
}
