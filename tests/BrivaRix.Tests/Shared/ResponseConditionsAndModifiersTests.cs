/*
 * Tests two SpinResponse helpers. One is a condition that compares a single watched progressive
 * state between a new and an old response. The other is a modifier that writes each dynamic icon
 * from a feature message back into the view reels at its flat position.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Conditions;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class ResponseConditionsAndModifiersTests
    {
        /// <summary>
        /// Builds a response with exactly one progressive state, so each case controls which id the
        /// condition can find.
        /// </summary>
        private static SpinResponse WithProgress(int id, int progress) =>
            new SpinResponse { ProgressiveStates = new List<ProgressiveState> { new ProgressiveState { id = id, currentProgress = progress } } };

        [Fact]
        public void ProgressCountsAsChangedOnlyForTheWatchedStateAndAMissingStateAsNoProgress()
        {
            var condition = new IsProgressValueChanged<SpinResponse>(3);

            Assert.True(condition.IsSatisfied(WithProgress(3, 5), WithProgress(3, 4)));
            // Id 7 is not the watched id 3, so its move from 4 to 5 does not count.
            Assert.False(condition.IsSatisfied(WithProgress(7, 5), WithProgress(7, 4)));
            // The old response has no progressive states, and the missing state counts as no
            // progress, so a progress of 1 is a change.
            Assert.True(condition.IsSatisfied(WithProgress(3, 1), new SpinResponse()));
        }

        [Fact]
        public void ReverseDynamicIconModifierPutsEachDynamicIconBackOnTheViewReels()
        {
            var response = new SpinResponse
            {
                ViewReels = new List<List<int>> { new List<int> { 1, 1 }, new List<int> { 2, 2 }, new List<int> { 3, 3 } },
                Features = new List<FeatureMessage> { new FeatureMessage { TriggerType = "DYNAMIC_ICON",
                    Values = new List<object> { new DynamicIcon { id = 9, position = 4 } } } }
            };

            // Only the first response is read back afterwards; position 4 gives 4 / 3 = 1 for the
            // line and 4 % 3 = 1 for the reel.
            new ReverseDynamicIconModifier<SpinResponse>().Modify(response, new SpinResponse());

            // With 3 reels, position 4 is reel 1, line 1.
            Assert.Equal(new List<int> { 2, 9 }, response.ViewReels[1]);
            // Reel 0 is not where the icon lands and keeps its values.
            Assert.Equal(new List<int> { 1, 1 }, response.ViewReels[0]);
        }
    }
}
