/*
 * Checks the respins popup text. It shows the respin number from the current spin's ascending
 * respin count feature, or an empty string when no such feature is present.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot268.ReSpinsPopups;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot268ReSpinsPopupDataTests
    {
        private sealed class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
        }

        [Fact]
        public void TheEndPopupShowsTheRespinNumberTheServerCountedOrNothingWithoutACounter()
        {
            var counter = new FeatureMessage
            {
                TriggerType = "ASCENDING_RE_SPIN_COUNT_FEATURE",
                Values = new List<object> { JObject.Parse("{\"CurrentReSpinNumber\": 3}") }
            };
            var responses = new Responses { Current = new SpinResponse { Features = new List<FeatureMessage> { counter } } };
            var data = new Slot268ReSpinsPopupDataProvider(responses);

            // The number comes back as text: "3".
            Assert.Equal("3", data.GetReSpinsNumber());

            // The provider reads Current on each call, so swapping the response changes the next
            // result.
            responses.Current = new SpinResponse { Features = new List<FeatureMessage>() };
            Assert.Equal(string.Empty, data.GetReSpinsNumber());
        }
    }
}
