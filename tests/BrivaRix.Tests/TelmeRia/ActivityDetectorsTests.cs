using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ActivityDetectorsTests
    {
        private static SpinResponse FreeSpins(int left) => new SpinResponse { CurrentFreeSpins = left };
        private static SpinResponse ReSpins(int left) => new SpinResponse { ReSpinCount = left };

        [Fact]
        public void FreeSpinsRunFromTheFirstResponseWithFreeSpinsToTheFirstWithout()
        {
            var detector = new FreeSpinsActivityEngineDetector();

            Assert.True(detector.IsFirstFreeSpin(FreeSpins(5), null));
            Assert.False(detector.IsFirstFreeSpin(FreeSpins(4), FreeSpins(5)));
            Assert.True(detector.IsLastFreeSpin(FreeSpins(0), FreeSpins(1)));
            Assert.False(detector.IsLastFreeSpin(FreeSpins(0), null));
            // The response that ends the free spins no longer has the free spins engine active.
            Assert.False(detector.IsActive(null, FreeSpins(0), FreeSpins(1)));
        }

        [Fact]
        public void AnInactivityDetectorIsTheOppositeOfItsActivityDetector()
        {
            Assert.True(new ReSpinsInactivityEngineDetector().IsActive(null, ReSpins(0), ReSpins(1)));
            Assert.False(new FreeSpinsInactivityEngineDetector().IsActive(null, FreeSpins(3), null));
        }

        [Fact]
        public void ACompositeEngineIsActiveWhenAnyOfItsDetectorsIs()
        {
            var detector = new CompositeActivityEngineDetector(new FreeSpinsActivityEngineDetector(), new ReSpinsActivityEngineDetector());

            Assert.True(detector.IsActive(null, ReSpins(2), null));
            Assert.False(detector.IsActive(null, new SpinResponse(), null));
        }
    }
}
