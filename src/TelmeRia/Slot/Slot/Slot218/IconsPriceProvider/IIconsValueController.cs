/*
 * Updates displayed values for one icon or a map of icons, and formats a long value as a string.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider {
    public interface IIconsValueController {
        void UpdateValue(int iconId, long value);
        void UpdateValues(IReadOnlyDictionary<int, long> iconValues);
        String FormatValue(long value);
    }
}
