using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Owns the watermark engine of a machine (Slot270, Slot275). Initialize puts the render node in the
    /// holder the module names, each watermark at its reel and line cell (symbol size steps, as Slot270's
    /// icons position provider places them); Initialize(true) then puts a new watermark
    /// (IWatermarkDataProvider.CreateInfo) on every watermark icon of the start game's reels.
    /// </summary>
    public class WatermarkEngineController<T> : IWatermarkEngineController where T : class
    {
        private readonly IWatermarkDataProvider<T> _dataProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IWatermarkRenderNodeFactory<T> _renderNodeFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IReelEngine _reelEngine;
        private readonly string _holderName;

        public WatermarkEngine<T> Engine { get; private set; }

        public WatermarkEngineController(IWatermarkDataProvider<T> dataProvider, IStartGameResponseProvider startGameResponseProvider,
            IWatermarkRenderNodeFactory<T> renderNodeFactory, ISlotSceneProvider slotSceneProvider, IReelEngine reelEngine, string holderName)
        {
            _dataProvider = dataProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _renderNodeFactory = renderNodeFactory;
            _slotSceneProvider = slotSceneProvider;
            _reelEngine = reelEngine;
            _holderName = holderName;
        }

        public void Initialize(bool setInitialWatermarks)
        {
            var holder = _slotSceneProvider.SlotScene.FindById<ContainerNode>(_holderName);
            Engine = new WatermarkEngine<T>(_renderNodeFactory.CreateRenderNode(holder), _reelEngine.GetIconPositionOnReels);
            if (!setInitialWatermarks)
            {
                return;
            }

            foreach (var icon in _startGameResponseProvider.Response.SpinResponse.FindIcons(_dataProvider.WatermarkIcons))
            {
                Engine.SetWonWatermark(new Point(icon.Reel, icon.Line), _dataProvider.CreateInfo(icon.DrawableIndex));
            }
        }
    }
}
