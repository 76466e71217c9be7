/*
 * Initializes watermarks, with a flag saying whether to set the initial watermarks.
 */
namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkEngineController
    {
        void Initialize(bool setInitialWatermarks);
    }
}
