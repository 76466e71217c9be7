/*
 * Checks that FeatureActivityEngineDetector reports an engine as active from the trigger types in
 * the current response.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using Xunit;

namespace BrivaRix.Tests.MultiEngine
{
    public class FeatureActivityEngineDetectorTests
    {
        private static SpinResponse Response(params string[] triggers)
        {
            var features = new List<FeatureMessage>();
            foreach (var trigger in triggers)
                features.Add(new FeatureMessage { TriggerType = trigger });
            return new SpinResponse { Features = features };
        }

        [Fact]
        public void TheEngineIsActiveOnlyWhileTheResponseCarriesItsFeature()
        {
            var detector = new FeatureActivityEngineDetector("STACKED_ICONS");

            Assert.True(detector.IsActive(null, Response("STACKED_ICONS"), Response()));
            Assert.True(detector.IsActive(null, Response("STACKED_ICONS"), Response("STACKED_ICONS")));
            // The previous response carrying the feature does not matter; only the current one
            // counts.
            Assert.False(detector.IsActive(null, Response("JACKPOT_WIN"), Response("STACKED_ICONS")));
        }
    }
}
