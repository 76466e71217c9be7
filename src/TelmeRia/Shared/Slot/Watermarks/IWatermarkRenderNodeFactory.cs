/*
 * Creates a typed watermark node inside a given container node.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Watermarks
{
    public interface IWatermarkRenderNodeFactory<T> where T : class
    {
        IWatermarkNode<T> CreateRenderNode(ContainerNode holder);
    }
}
