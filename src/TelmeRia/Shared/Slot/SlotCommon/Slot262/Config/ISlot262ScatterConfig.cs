/*
 * Two scatter popup delays: before closing and before showing unselected items.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262ScatterConfig
    {
        int ScatterPopupCloseDelay { get;  }
        int ScatterPopupShowUnselectedItemDelay { get; }
    }
}
