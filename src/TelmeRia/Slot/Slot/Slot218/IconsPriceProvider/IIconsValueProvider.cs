/*
 * Exposes icon values as a read-only map from int to long, and an event for when the values
 * change.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider {
    public interface IIconsValueProvider {
        event Action OnValuesChanged;
        IReadOnlyDictionary<int, long> IconValues { get; }
    }
}
