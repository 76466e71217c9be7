using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Conditions;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class ResponseConditionsAndModifiersTests
    {
        private static SpinResponse WithProgress(int id, int progress) =>
            new SpinResponse { ProgressiveStates = new List<ProgressiveState> { new ProgressiveState { id = id, currentProgress = progress } } };

        [Fact]
        public void ProgressCountsAsChangedOnlyForTheWatchedStateAndAMissingStateAsNoProgress()
        {
            var condition = new IsProgressValueChanged<SpinResponse>(3);

            Assert.True(condition.IsSatisfied(WithProgress(3, 5), WithProgress(3, 4)));
            Assert.False(condition.IsSatisfied(WithProgress(7, 5), WithProgress(7, 4)));
            Assert.True(condition.IsSatisfied(WithProgress(3, 1), new SpinResponse()));
        }
    }
}
