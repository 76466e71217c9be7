/*
 * Adds a read-only int-to-int egg paytable to the Slot218Response provider.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot218.DataProvider {
    public interface ISlot218ResponseProvider : IResponseProvider<Slot218Response> {
        IReadOnlyDictionary<int, int> EggsPaytable { get; }
    }
}
