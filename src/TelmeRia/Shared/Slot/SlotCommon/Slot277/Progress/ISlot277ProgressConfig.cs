/*
 * Extends the Slot237 chest config with a fly object hide delay, a hat animation iteration
 * duration and a progress holder name.
 */
using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress
{
    public interface ISlot277ProgressConfig : ISlot237ChestConfig
    {
        int DelayFlyObjectHide { get; }
        int HatAnimationIterationDuration { get; }
        string ProgressHolderName { get; }
    }
}
