using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// Four lines and the two scatter icons, as Slot140 which is built on this machine.
    /// </summary>
    public class Slot129SlotParams : SeparatedResourceSlotParams
    {
        public Slot129SlotParams()
        {
            LineCount = 4;
            ScatterIcons = Slot129Constants.ScatterIconIds.Select(id => new IconDescr(id)).ToList();
        }
    }
}
