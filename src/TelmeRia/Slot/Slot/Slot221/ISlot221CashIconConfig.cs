/*
 * Extends the cash icon config with an int-to-int map of cash icon progress ids and an interval
 * for inactive cash icon id duplicates.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot221 {
    public interface ISlot221CashIconConfig : ICashIconConfig {
        IDictionary<Int32, Int32> CashIconsProgressIds { get; }
        Int32 InactiveCashIconIdDuplicateInterval { get; }
    }
}
