/*
 * Walking wild settings plus a delay before the end respins popup.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    public interface ISlot268ReSpinsConfig : ISlot268WalkingWildConfig
    {
        int DelayBeforeEndReSpinsPopup { get; }
    }
}
