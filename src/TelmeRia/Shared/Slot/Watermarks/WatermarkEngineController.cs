using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Owns the watermark engine of a machine (Slot270, Slot275). Initialize(true) puts a new
    /// watermark (IWatermarkDataProvider.CreateInfo) on every watermark icon of the current reels.
    /// </summary>
    public class WatermarkEngineController<T> : IWatermarkEngineController where T : class
    {
        private readonly IWatermarkDataProvider<T> _dataProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public WatermarkEngine<T> Engine { get; } = new WatermarkEngine<T>();

        public WatermarkEngineController(IWatermarkDataProvider<T> dataProvider, IResponseProvider<SpinResponse> responseProvider)
        {
            _dataProvider = dataProvider;
            _responseProvider = responseProvider;
        }

        public void Initialize(bool setInitialWatermarks)
        {
            if (!setInitialWatermarks)
            {
                return;
            }

            var reels = _responseProvider.Current.ViewReels;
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
