using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class CoreSpinResponseFeaturesTests
    {
        private class AverageBetItem
        {
            public double AverageBet { get; set; }
        }

        [Fact]
        public void FeatureValuesAreReadByTriggerTypeAcrossTheFeaturesOfThatType()
        {
            var response = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage {TriggerType = "ADDITIONAL_ITEMS", Values = new List<object> {3L}},
                    new FeatureMessage {TriggerType = "AVERAGE_BET", Values = new List<object> {JObject.Parse("{'AverageBet': 2.5}")}},
                    new FeatureMessage {TriggerType = "ADDITIONAL_ITEMS", Values = new List<object> {5L}},
                }
            };

            Assert.Equal(new[] {3, 5}, response.GetFeatureValues<int>("ADDITIONAL_ITEMS"));
            Assert.Equal(2.5, response.GetFeatureValues<AverageBetItem>("AVERAGE_BET")[0].AverageBet);
            Assert.Empty(response.GetFeatureValues<int>("WIN_MULTIPLIER"));
            Assert.False(response.TryGetFeatureValue("WIN_MULTIPLIER", r => 3, out var multiplier));
            Assert.Equal(0, multiplier);
            Assert.True(response.TryGetFeatureValue("AVERAGE_BET", r => 3, out multiplier));
        }
    }
}
