using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// The node that shows the watermarks: each drawable watermark is drawn at its position as the
    /// node the state provider gives for its info (one node reconfigured per item, as Slot270's
    /// and Slot275's state providers hand it out).
    /// </summary>
    public class WatermarkRenderNode<T> : AbstractNode, IWatermarkNode<T> where T : class
    {
        private readonly IWatermarkStateProvider<T> _stateProvider;

        public WatermarkRenderNode(Monosyne.Game game, IWatermarkStateProvider<T> stateProvider) : base(game)
        {
            _stateProvider = stateProvider;
        }

        public List<WatermarkInfo<T>> DrawableWatermarks { get; } = new List<WatermarkInfo<T>>();

        public GameComponent GameComponent => this;

        public override void Draw(RenderContext renderContext)
        {
            foreach (var watermark in DrawableWatermarks)
            {
                var node = _stateProvider.GetWatermarkState(watermark.Info);
                node.TransformModel.Position = watermark.Position;
                node.Update(Game.GameTime, TransformModel);
                node.Draw(renderContext);
            }
        }
    }
}
