/*
 * A respin counter panel that updates its count manually, either directly or as an interval
 * action, and also returns recovery and completion actions.
 */
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot137
{
    public interface ISlot137RespinCounterPanel : IRespinCounterPanel
    {    
        void ManualUpdate (int respinCount, bool playSound);
        AbstractIntervalAction GetManualUpdateAction(int respinCount, bool playSound);
        AbstractIntervalAction GetRecoveryAction();
        AbstractIntervalAction GetCompleteAction();
    }
}
