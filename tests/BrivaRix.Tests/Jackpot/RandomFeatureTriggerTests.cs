/*
 * Wraps a counting feature in RandomFeatureTriggerInfo and checks that triggering through the info
 * runs the feature once and marks it triggered.
 */
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Components.RandomFeature;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class RandomFeatureTriggerTests
    {
        private class Feature : IRandomFeatureItem
        {
            /// <summary>
            /// Counts TriggerAsync calls, so the test can require exactly one.
            /// </summary>
            public int Triggered;
            public RandomFeatureType FeatureType => default;

            public Task TriggerAsync()
            {
                Triggered++;
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task AListenerThatTriggersTheFeatureMarksItTriggered()
        {
            var feature = new Feature();
            var info = new RandomFeatureTriggerInfo<Feature>(feature, 3, 1);

            // The info must not count as triggered before TriggerAsync, so the flag tracks the
            // call and not construction.
            Assert.False(info.IsFeatureTriggered);
            await info.TriggerAsync();

            Assert.True(info.IsFeatureTriggered);
            Assert.Equal(1, feature.Triggered);
        }
    }
}
