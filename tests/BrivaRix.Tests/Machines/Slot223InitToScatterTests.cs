/*
 * Checks that the transition from init to scatter accepts a scatter response but refuses one that
 * is also a bonus.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot223.StateMachine;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot223InitToScatterTests
    {
        [Fact]
        public void AScatterThatIsAlsoABonusDoesNotGoToTheScatterFromInit()
        {
            // Only EventTest is called here, so no state machine is given.
            var transition = new Slot223InitToScatter<SpinResponse>(null, new ResponseHolder<SpinResponse>());

            Assert.True(transition.EventTest(new ResponseEvent<SpinResponse>(new SpinResponse { IsScatter = true })));
            // This is the same scatter with the bonus flag added, and the test expects no
            // transition.
            Assert.False(transition.EventTest(new ResponseEvent<SpinResponse>(new SpinResponse { IsScatter = true, IsBonus = true })));
        }
    }
}
