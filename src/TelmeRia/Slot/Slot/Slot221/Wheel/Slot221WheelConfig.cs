/*
 * Wheel config extended with per-prize sector entries, which the selector filters and the facade
 * builds sectors from.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelConfig : WheelConfig
    {
        public IList<WheelCellSectorItemInfoBase> SectorConfig { get; set; }
    }
}
