/*
 * Adds a settable integer-to-integer map to the list of cash icon ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components.CashIcons
{
    public interface IMappedPaytableCashIconsConfig : ICashIconConfig
    {
        IDictionary<int, int> CashIconsMap { get; set; }
    }
}
