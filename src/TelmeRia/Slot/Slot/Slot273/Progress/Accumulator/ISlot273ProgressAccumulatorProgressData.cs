using TelmeRia.Slot.Slot.Slot237.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Accumulator
{
    /// <summary>
    /// A chest accumulator of slot 273, with its dimmed state, fed with the slot's progress data.
    /// </summary>
    public interface ISlot273ProgressAccumulatorProgressData : ISlot273ProgressAccumulator<Slot237ProgressData>
    {
    }
}
