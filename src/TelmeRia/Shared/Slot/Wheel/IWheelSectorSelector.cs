/*
 * Selects a result from the wheel sectors for a prize id, covariant in the result type.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Wheel;

namespace TelmeRia.Shared.Slot.Wheel
{
    public interface IWheelSectorSelector<out TResult>
    {
        TResult Select(IReadOnlyList<IWheelSector> sectorList, int prizeId);
    }
}
