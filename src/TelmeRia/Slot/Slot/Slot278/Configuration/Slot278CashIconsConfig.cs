/*
 * Exposes the cash icon ids as a list built from Enumerable.Range(38, 15), which gives the fifteen
 * values 38 through 52 inclusive.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot278.Configuration
{
    public class Slot278CashIconsConfig : ICashIconConfig
    {
        public IList<int> CashIconIds { get; } = Enumerable.Range(38, 15).ToList();
    }
}
