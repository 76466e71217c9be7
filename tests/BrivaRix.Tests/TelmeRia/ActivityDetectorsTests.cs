/*
 * Checks when the free spin and respin activity detectors treat their engine as active, given the
 * current and previous spin responses. FreeSpins builds a response with a given number of free
 * spins left. ReSpins builds one with a respin count and an empty free spin block.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ActivityDetectorsTests
    {
        private static SpinResponse FreeSpins(int left) => new SpinResponse { FreeSpins = new FreeSpin { Count = left } };
        private static SpinResponse ReSpins(int left) => new SpinResponse { ReSpinCount = left, FreeSpins = new FreeSpin() };

        [Fact]
        public void FreeSpinsRunFromTheFirstResponseWithFreeSpinsToTheFirstWithout()
        {
            var detector = new FreeSpinsActivityEngineDetector();

            // With no previous response, any response with free spins left counts as the first
            // free spin.
            Assert.True(detector.IsFirstFreeSpin(FreeSpins(5), null));
            Assert.False(detector.IsFirstFreeSpin(FreeSpins(4), FreeSpins(5)));
            // Going from one free spin left to zero is the last free spin, but zero with no
            // previous response is not.
            Assert.True(detector.IsLastFreeSpin(FreeSpins(0), FreeSpins(1)));
            Assert.False(detector.IsLastFreeSpin(FreeSpins(0), null));
            // The response that ends the free spins no longer has the free spins engine active.
            Assert.False(detector.IsActive(null, FreeSpins(0), FreeSpins(1)));
        }

        [Fact]
        public void AnInactivityDetectorIsTheOppositeOfItsActivityDetector()
        {
            // Zero respins left after one means the respin engine is no longer active, so its
            // inactivity detector reports true.
            Assert.True(new ReSpinsInactivityEngineDetector().IsActive(null, ReSpins(0), ReSpins(1)));
            Assert.False(new FreeSpinsInactivityEngineDetector().IsActive(null, FreeSpins(3), null));
        }

        [Fact]
        public void ACompositeEngineNeedsAllItsDetectorsOrAnyOfThemOnceAskedTo()
        {
            // Without ActiveOnAny, a composite needs every detector to be active, so a respin-only
            // response fails because of the free spin detector.
            var both = new CompositeActivityEngineDetector(new FreeSpinsActivityEngineDetector(), new ReSpinsActivityEngineDetector());
            var either = new CompositeActivityEngineDetector(new FreeSpinsActivityEngineDetector(), new ReSpinsActivityEngineDetector()).ActiveOnAny();

            Assert.False(both.IsActive(null, ReSpins(2), null));
            Assert.True(either.IsActive(null, ReSpins(2), null));
            // A response with no free spins and no respin count leaves both detectors inactive, so
            // even the any-of composite is inactive.
            Assert.False(either.IsActive(null, FreeSpins(0), null));
        }
    }
}
