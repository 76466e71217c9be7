using System.Collections.Generic;

namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// Lays out the sectors added to it around the wheel.
    /// </summary>
    public interface IWheelSectorBuilder
    {
        IReadOnlyList<IWheelSector> Build();
    }
}
