/*
 * Lists the integer ids of low icons.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot221 {
    public interface ISlot221LowIconsConfig {
        IList<Int32> LowIcons { get; }
    }
}
