using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Slot params of a machine with stacked icons: each entry is a stacking icon and the length of its stack.
    /// </summary>
    public interface IStackedIconsSlotParams
    {
        List<IconDescr> StackedIcons { get; }
    }
}
