/*
 * Wheel scene node access, initialization, and creation of sectors from a sector config list.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public interface ISlot263WheelController
    {
        public ControlNode Scene { get; }
        void Initialize();

        void CreateSectors(IList<Slot263WheelSector> config);
    }
}
