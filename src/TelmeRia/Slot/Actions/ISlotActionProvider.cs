/*
 * Supplies an interval action; the generic form also exposes a covariant action type.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions
{
    public interface ISlotActionProvider
    {
        AbstractIntervalAction GetAction();
    }
    
    public interface ISlotActionProvider<out T> : ISlotActionProvider
    {
        T ActionType {get;}
    }
}
