using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress
{
    /// <summary>
    /// The chest progress of slot 277: the chest settings and the timing of the flying objects and
    /// of the hat animation.
    /// </summary>
    public class Slot277ProgressConfig : Slot237ChestConfig, ISlot277ProgressConfig
    {
        public int DelayFlyObjectHide { get; set; }

        public int HatAnimationIterationDuration { get; set; }

        public string ProgressHolderName { get; set; }
    }
}
