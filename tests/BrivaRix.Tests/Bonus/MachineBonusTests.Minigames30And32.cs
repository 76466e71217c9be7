using System.Linq;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>
        /// The machine's bonus plays its minigame to its end, each tap on the first item its round takes, and the machine
        /// spins on with the bonus win credited as the server paid it.
        /// </summary>
        private static void Bonus30Or32PlaysToItsEnd(int gameId)
        {
            WithDealt(gameId, "10", machine =>
            {
                var bonus = machine.Shown<AbstractNode>("bonus_holder");
                Assert.True(machine.Device.RunFrames(() => bonus.Children.Count > 0, Wait));
                var (coins, balance) = (machine.Session.CurrentCoins, machine.State(gameId).userStatus.balanceInCoins);
                for (var taps = 0; bonus.Children.Count > 0; taps++)
                {
                    Assert.True(taps < 40);
                    machine.Device.RunFrames(() => bonus.Descendants().OfType<ButtonNode>().Any(b => !b.Disabled), System.TimeSpan.FromSeconds(2));
                    var item = bonus.Descendants().OfType<ButtonNode>().FirstOrDefault(b => !b.Disabled);
                    if (item != null)
                        machine.Tap(item);
                }

                var state = machine.State(gameId);
                Assert.True(state.bonusGameCompleted);
                Assert.True(machine.Session.CurrentCoins > coins);
                Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
                machine.Spin();
            });
        }

        [Fact]
        public void Slot30sBonusPlaysItsCardsToTheFourthOfAPrizeAndTheMachineGoesOnWithThatPrize() => Bonus30Or32PlaysToItsEnd(30);

        [Fact]
        public void Slot32sBonusPlaysTheGardenOfThePickedCharacterToItsLastPickAndTheMachineGoesOnWithItsPrizes() => Bonus30Or32PlaysToItsEnd(32);
    }
}
