/*
 * Declares the Slot290 integer-to-integer icon mapping used for replacing icons.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot290.Config;

public interface ISlot290ReplaceIconsConfig
{
    Dictionary<int, int> IconsMapping { get; }
}
