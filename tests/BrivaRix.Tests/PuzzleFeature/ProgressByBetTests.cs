/*
 * Checks that the progress-by-bet data provider turns the current spin response's progress-by-bet
 * feature into model items looked up by bet value. When the current response has no features, it
 * yields no items. The provider reads through the response provider, so swapping the current
 * response changes what the next GetData returns.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Progress;
using Xunit;

namespace BrivaRix.Tests.PuzzleFeature
{
    public class ProgressByBetTests
    {
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        [Fact]
        public void TheSpinsProgressByBetFeatureGivesOneModelItemPerBet()
        {
            var responses = new Responses
            {
                Current = new SpinResponse
                {
                    Features = new List<FeatureMessage>
                    {
                        new FeatureMessage
                        {
                            // The feature is found by this trigger type, and its values are the
                            // per-bet items.
                            TriggerType = "PROGRESS_BY_BET_FEATURE",
                            Values = new List<object>
                            {
                                new ProgressByBetItem { BetValue = 100, Value = 3, Size = 10 },
                                new ProgressByBetItem { BetValue = 500, Value = 7, Size = 20 },
                            }
                        }
                    }
                }
            };
            var provider = new SpinResponseProgressByBetDataProvider<SpinResponse>(responses);

            // Looking up bet 500 finds the second item, so its value 7 and size 20 come back.
            Assert.True(provider.GetData().TryGetItem(500, out var item));
            Assert.Equal(7, item.Value);
            Assert.Equal(20, item.Size);

            // Replacing the current response without rebuilding the provider shows that GetData
            // reads the response afresh each time, and that no features give an empty item list.
            responses.Current = new SpinResponse();
            Assert.Empty(provider.GetData().Items);
        }
    }
}
