/*
 * Wheel configuration extended with sector layouts indexed by wheel level, each a list of sector
 * entries.
 */
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Shared.Slot.Wheel;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    public class Slot249WheelConfig : WheelConfig
    {
        public List<IList<WheelCellSectorItemInfoBase>> SectorConfig { get; set; }
    }
}
