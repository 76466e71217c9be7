/*
 * Picks the free-spin fake reel set. By default the set is keyed by the swap-icons feature's
 * current progress id, and a manual call selects it by an explicit id.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot270.SwapIconsFeature;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270FakeReelsProvider : IFakeReelsProvider
    {
        private readonly Slot270FakeReelsConfig _fakeReelsConfig;
        private readonly Slot270SwapIconsFeatureDataProvider _swapDataProvider;

        public Slot270FakeReelsProvider(
            Slot270FakeReelsConfig fakeReelsConfig,
            Slot270SwapIconsFeatureDataProvider swapDataProvider)
        {
            _fakeReelsConfig = fakeReelsConfig;
            _swapDataProvider = swapDataProvider;
        }

        public List<List<int>> GetFakeReels()
        {
            // The second output of GetCurrentProgressId is discarded. Only the progress id is used
            // to key FakeFreeSpinReels.
            var progressId = _swapDataProvider.GetCurrentProgressId(out _);

            return _fakeReelsConfig.FakeFreeSpinReels[progressId];
        }
        
        public List<List<int>> GetManualFakeReels(int id)
        {
            return _fakeReelsConfig.FakeFreeSpinReels[id];
        }
    }
}
