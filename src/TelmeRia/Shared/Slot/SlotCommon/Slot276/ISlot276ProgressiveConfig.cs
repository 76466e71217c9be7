/*
 * Progress size config holding a maximum value and a default value.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276ProgressiveConfig
    {
        int MaxProgressSize { get; }
        int DefaultProgressSize { get; }
    }
}
