/*
 * Supplies the flag for whether initial watermarks should be set.
 */
namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkInitializeStateProvider
    {
        bool GetInitialWatermarksState();
    }
}
