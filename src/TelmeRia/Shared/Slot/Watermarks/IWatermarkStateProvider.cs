/*
 * Maps a watermark info value to the scene node that shows its state.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkStateProvider<T>
    {
        AbstractNode GetWatermarkState(T info);
    }
}
