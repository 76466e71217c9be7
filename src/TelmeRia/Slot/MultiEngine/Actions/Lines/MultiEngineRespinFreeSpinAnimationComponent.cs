using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;

namespace TelmeRia.Slot.MultiEngine.Actions.Lines
{
    /// <summary>
    /// The multi-engine free-spin and respin animations on the slot's respins state machine.
    /// </summary>
    public class MultiEngineRespinFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent<IRespinsStateMachine<SpinResponse>>
    {
    }
}
