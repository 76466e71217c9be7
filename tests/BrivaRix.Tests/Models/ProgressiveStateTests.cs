/*
 * Checks ProgressiveState.TryGetCheckpoint on a state deserialized from a server reply and on a
 * default state.
 */
using Newtonsoft.Json;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot;
using Xunit;

namespace BrivaRix.Tests.Models
{
    public class ProgressiveStateTests
    {
        [Fact]
        public void TryGetCheckpoint_FindsTheCheckpointOfTheWinTypeInTheServerReply()
        {
            var state = JsonConvert.DeserializeObject<ProgressiveState>(
                "{\"id\":3,\"checkpoints\":[{\"winType\":\"COLLECT_COINS_PRIZE_POOL\",\"value\":40},"
                + "{\"winType\":\"COLLECT_TOTAL_BET_MULTIPLIER_PRIZE\",\"value\":2.5}]}");

            Assert.True(state.TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_PRIZE", out var checkpoint));
            Assert.Equal(2.5, checkpoint.ValueAsDouble());
            // A win type absent from the list returns false and sets the out value to null.
            Assert.False(state.TryGetCheckpoint("COLLECT_JACKPOT_PRIZE_TO_WIN_AMOUNT", out checkpoint));
            Assert.Null(checkpoint);
        }

        [Fact]
        public void TryGetCheckpoint_IsFalseWhenTheStateHasNoCheckpoints()
        {
            // A state with no checkpoints at all returns false rather than throwing.
            Assert.False(new ProgressiveState().TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_PRIZE", out _));
        }
    }
}
