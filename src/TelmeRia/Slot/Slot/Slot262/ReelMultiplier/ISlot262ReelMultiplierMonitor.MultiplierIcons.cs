/*
 * Partial monitor contract adding a flag for whether multiplier icons exist.
 */
namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal partial interface ISlot262ReelMultiplierMonitor
    {
        bool IsMultiplierIconsExist { get; }
    }
}
