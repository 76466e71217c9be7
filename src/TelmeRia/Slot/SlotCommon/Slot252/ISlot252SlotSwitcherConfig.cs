using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// The slot modes of slot 252, with the mode of its giant reel respins.
    /// </summary>
    public interface ISlot252SlotSwitcherConfig : ISlotSwitchEngineConfig
    {
        int RespinGiantReelSlotMode { get; }
    }
}
