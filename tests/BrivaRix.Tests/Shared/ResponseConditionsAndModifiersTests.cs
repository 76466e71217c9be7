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
        private class Recording : IResponseModifier<SpinResponse>
        {
            private readonly List<string> _log;
            private readonly string _name;

            public Recording(List<string> log, string name)
            {
                _log = log;
                _name = name;
            }

            public void Modify(SpinResponse current, SpinResponse previous) => _log.Add(_name);
        }

        private static SpinResponse WithProgress(int id, int progress) =>
            new SpinResponse { ProgressiveStates = new List<ProgressiveState> { new ProgressiveState { id = id, currentProgress = progress } } };

        [Fact]
        public void TheCompositeRunsItsModifiersInTheOrderGiven()
        {
            var log = new List<string>();
            new CompositeResponseModifier<SpinResponse>(new Recording(log, "regular"), new Recording(log, "respins"))
                .Modify(new SpinResponse(), new SpinResponse());

            Assert.Equal(new[] { "regular", "respins" }, log);
        }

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
