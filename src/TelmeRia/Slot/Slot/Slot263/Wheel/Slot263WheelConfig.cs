/*
 * Adds idle rotation speed, a pre-idle acceleration duration and a per-sector prize list to the
 * shared wheel config.
 */
using TelmeRia.Shared.Slot.Wheel;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelConfig : WheelConfig
    {
        public float IdleRotationsPerSecond { get; set; }
        public int PreIdleAccelerateDuration { get; set; }
        public IList<Slot263WheelSector> SectorPrizes { get; set; } = new List<Slot263WheelSector>();
    }
}
