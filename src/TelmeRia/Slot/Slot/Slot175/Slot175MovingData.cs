/*
 * Nudge order for one reel, together with its result icons.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot109;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175MovingData : MovingData
    {
        public List<int> ReelIcons;
    }
}
