using System.Linq;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        [Fact]
        public void Slot1sBonusPlaysMiniGame1ThroughItsRoundsAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(1, "10", machine =>
            {
                var bonus = machine.Shown<AbstractNode>("bonus_holder");
                Assert.True(machine.Device.RunFrames(() => bonus.Children.Count > 0, Wait));
                var (coins, balance) = (machine.Session.CurrentCoins, machine.State(1).userStatus.balanceInCoins);

                // Each tap picks the first item of the round: three rounds of items, then the result's collect.
                for (var taps = 0; bonus.Children.Count > 0; taps++)
                {
                    Assert.True(taps < 30);
                    machine.Device.RunFrames(() => bonus.Descendants().OfType<ButtonNode>().Any(b => !b.Disabled), System.TimeSpan.FromSeconds(2));
                    var item = bonus.Descendants().OfType<ButtonNode>().FirstOrDefault(b => !b.Disabled);
                    if (item != null)
                        machine.Tap(item);
                }

                var state = machine.State(1);
                Assert.True(state.bonusGameCompleted);
                Assert.True(machine.Session.CurrentCoins > coins);
                Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
                machine.Spin();
            });
        }

        [Fact]
        public void Slot14sBonusPlaysMiniGame14sFirstLevelToItsEndAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(14, "10", machine =>
            {
                var bonus = machine.Shown<AbstractNode>("bonus_holder");
                Assert.True(machine.Device.RunFrames(() => bonus.Children.Count > 0, Wait));
                var (coins, balance) = (machine.Session.CurrentCoins, machine.State(14).userStatus.balanceInCoins);

                // The arena's first level, its intro, its tiles until the last fail, the end's collect.
                for (var taps = 0; bonus.Children.Count > 0; taps++)
                {
Assert.True(taps < 40);
                    machine.Device.RunFrames(() => bonus.Descendants().OfType<ButtonNode>().Any(b => !b.Disabled), System.TimeSpan.FromSeconds(2));
                    var item = bonus.Descendants().OfType<ButtonNode>().FirstOrDefault(b => !b.Disabled);
                    if (item != null)
                        machine.Tap(item);
                    machine.Device.RunFrames(() => false, System.TimeSpan.FromMilliseconds(500));
                }

                var state = machine.State(14);
                Assert.True(state.bonusGameCompleted);
                Assert.True(machine.Session.CurrentCoins > coins);
                Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
                machine.Spin();
            });
        }
    }
}
