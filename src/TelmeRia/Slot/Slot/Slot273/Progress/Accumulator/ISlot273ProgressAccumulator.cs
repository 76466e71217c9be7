/*
 * Extends the Slot237 progress accumulator for the same data type with a getter that returns a
 * dimmed interval action.
 */
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Accumulator
{
	public interface ISlot273ProgressAccumulator<TData> : ISlot237ProgressAccumulator<TData>
	{
		AbstractIntervalAction GetDimmedAction();
	}
}
