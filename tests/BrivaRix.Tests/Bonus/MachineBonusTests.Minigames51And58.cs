using System;
using System.Linq;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>
        /// The machine's minigame, shown in the bonus holder, is played by taps on the first item its round takes until it
        /// closes (where a pick leads to the next round, only its result is offered once the server has closed the bonus);
        /// the session gets what the server paid, and the machine spins on.
        /// </summary>
        private static void PlayedThrough(Machine machine, int gameId, bool roundAPick = false)
        {
            var bonus = machine.Shown<AbstractNode>("bonus_holder");
            Assert.True(machine.Device.RunFrames(() => bonus.Children.Count > 0, Wait));
            var (coins, balance) = (machine.Session.CurrentCoins, machine.State(gameId).userStatus.balanceInCoins);
            for (var taps = 0; bonus.Children.Count > 0; taps++)
            {
                Assert.True(taps < 30);
                machine.Device.RunFrames(() => bonus.Descendants().OfType<ButtonNode>().Any(b => !b.Disabled), TimeSpan.FromSeconds(2));
                var item = bonus.Descendants().OfType<ButtonNode>().FirstOrDefault(b => !b.Disabled);
                Assert.False(roundAPick && item != null && item.Id != "collect_button" && machine.State(gameId).bonusGameCompleted);
                if (item != null)
                    machine.Tap(item);
            }

            var state = machine.State(gameId);
            Assert.True(state.bonusGameCompleted);
            Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
            machine.Spin();
        }

        /// <summary>MiniGame51, a collect game, closes when the server finds a kind of item three times (its End).</summary>
        [Fact]
        public void Slot51sBonusPlaysItsCollectGameToItsEnd() => WithDealt(51, "10", machine => PlayedThrough(machine, 51));

        /// <summary>MiniGame58, levels of one pick, goes to its result when the server closes the bonus (its BonusFinished).</summary>
        [Fact]
        public void Slot58sBonusPlaysItsLevelsToTheirEnd() => WithDealt(58, "10", machine => PlayedThrough(machine, 58, true));

        /// <summary>
        /// A free fall machine (Slot61) whose bonus names no minigame: the bonus is cancelled and it spins on, its
        /// bonus's win line followed by no fall.
        /// </summary>
        [Fact]
        public void AFreeFallMachinesCancelledBonusLeavesItSpinningOn()
        {
            WithDealt(61, "10", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.State(61).bonusGameCompleted, Wait));
                Assert.Empty(machine.Shown<AbstractNode>("bonus_holder").Children);
                machine.Spin();
                machine.Spin();
            });
        }
    }
}
