/*
 * Checks that the next-feature condition holds only when the spin's next-feature message names the
 * same feature id the condition was created with.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot276.Conditions;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot276NextFeatureTests
    {
        [Fact]
        public void OnlyTheFeatureTheSpinAnnouncesIsNext()
        {
            var announcing = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage { TriggerType = "FREE_SPIN_FEATURES_NEXT_FEATURE", Values = new List<object> { JObject.Parse("{nextFeatureId:3}") } }
                }
            };
            var silent = new SpinResponse { Features = new List<FeatureMessage>() };

            // A match on id 3 holds, while id 2, or a spin without the feature, does not.
            Assert.True(new Slot276IsFeatureNext<SpinResponse>(3).IsSatisfied(announcing, null));
            Assert.False(new Slot276IsFeatureNext<SpinResponse>(2).IsSatisfied(announcing, null));
            Assert.False(new Slot276IsFeatureNext<SpinResponse>(3).IsSatisfied(silent, null));
        }
    }
}
