/*
 * Adds the names of the recovery, completed and update panel states, and the name of the update
 * sound.
 */
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot137.Respins
{
    public interface ISlot137RespinCounterNameConvention : IRespinCounterNameConvention
    {
        string PanelRecoveryState { get; }
        string PanelCompletedState { get; }
        string PanelUpdateState { get; }
        string PanelUpdateSoundName{ get; }
    }
}
