using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Puts a WatermarkRenderNode drawing through the machine's watermark state provider in the holder.
    /// </summary>
    public class WatermarkRenderNodeFactory<T> : IWatermarkRenderNodeFactory<T> where T : class
    {
        private readonly IWatermarkStateProvider<T> _stateProvider;

        public WatermarkRenderNodeFactory(IWatermarkStateProvider<T> stateProvider)
        {
            _stateProvider = stateProvider;
        }

        public IWatermarkNode<T> CreateRenderNode(ContainerNode holder)
        {
            var node = new WatermarkRenderNode<T>(holder.Game, _stateProvider);
            holder.Add(node);
            return node;
        }
    }
}
