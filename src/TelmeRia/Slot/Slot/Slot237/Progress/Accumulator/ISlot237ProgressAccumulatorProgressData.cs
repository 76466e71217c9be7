using TelmeRia.Slot.Slot.Slot237.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot237.Progress.Accumulator
{
    /// <summary>
    /// A chest accumulator fed with the slot's progress data; one is registered per chest.
    /// </summary>
    public interface ISlot237ProgressAccumulatorProgressData : ISlot237ProgressAccumulator<Slot237ProgressData>
    {
    }
}
