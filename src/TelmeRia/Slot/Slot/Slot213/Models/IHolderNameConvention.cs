/*
 * Supplies two holder names, one for the end of a fly and one for wrapping.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot213.Models {
    interface IHolderNameConvention {
        String EndFlyHolderName { get; }
        String WrapHolderName { get; }
    }
}
