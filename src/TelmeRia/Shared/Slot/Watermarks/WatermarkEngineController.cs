using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Monosyne;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Owns the watermark engine of a machine (Slot270, Slot275). Initialize(true) puts a new
    /// watermark (IWatermarkDataProvider.CreateInfo) on every watermark icon of the start game's reels.
    /// </summary>
    public class WatermarkEngineController<T> : IWatermarkEngineController where T : class
    {
        private readonly IWatermarkDataProvider<T> _dataProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        public WatermarkEngine<T> Engine { get; } = new WatermarkEngine<T>();

        public WatermarkEngineController(IWatermarkDataProvider<T> dataProvider, IStartGameResponseProvider startGameResponseProvider)
        {
            _dataProvider = dataProvider;
            _startGameResponseProvider = startGameResponseProvider;
        }

        public void Initialize(bool setInitialWatermarks)
        {
            if (!setInitialWatermarks)
            {
                return;
            }

            var reels = _startGameResponseProvider.Response.SpinResponse.ViewReels;
            for (var reel = 0; reel < reels.Count; reel++)
            {
                for (var line = 0; line < reels[reel].Count; line++)
                {
                    var icon = reels[reel][line];
                    if (_dataProvider.WatermarkIcons.Contains(icon))
                    {
                        Engine.SetWonWatermark(new Point(reel, line), _dataProvider.CreateInfo(icon));
                    }
                }
            }
        }
    }
}
