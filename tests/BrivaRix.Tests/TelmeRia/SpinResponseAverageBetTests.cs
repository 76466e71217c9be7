/*
 * Checks that SpinResponse.GetAverageBet returns 0 when no feature has the AVERAGE_BET trigger,
 * and otherwise reads the AverageBet field from the first value of that feature.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SpinResponseAverageBetTests
    {
        [Fact]
        public void AverageBetIsTheFirstAverageBetFeatureOrZero()
        {
            var response = new SpinResponse {Features = new List<FeatureMessage>()};
            Assert.Equal(0, response.GetAverageBet());

            response.Features.Add(new FeatureMessage
            {
                TriggerType = "AVERAGE_BET",
                Values = new List<object> {JObject.Parse("{'AverageBet': 1.5}"), JObject.Parse("{'AverageBet': 4}")}
            });
            // The feature holds two values, and 1.5 from the first one wins over the 4 in the
            // second.
            Assert.Equal(1.5, response.GetAverageBet());
        }
    }
}
