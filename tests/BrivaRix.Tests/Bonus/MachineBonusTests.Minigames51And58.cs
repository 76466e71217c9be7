using Monosyne.Scene.V3;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>A free fall machine (Slot61) whose bonus names no minigame: the bonus is cancelled and it spins on.</summary>
        [Fact]
        public void AFreeFallMachinesCancelledBonusLeavesItSpinningOn()
        {
            WithDealt(61, "10", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.State(61).bonusGameCompleted, Wait));
                Assert.Empty(machine.Shown<AbstractNode>("bonus_holder").Children);
                machine.Spin();
            });
        }
    }
}
