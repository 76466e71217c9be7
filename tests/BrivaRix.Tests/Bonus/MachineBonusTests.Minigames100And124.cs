using System;
using System.Linq;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>Taps the first item each round of the bonus's minigame takes until it closes; its win is the balance's.</summary>
        private static void PlaysItsMinigameToItsEnd(Machine machine, int gameId)
        {
            var bonus = machine.Shown<AbstractNode>("bonus_holder");
            Assert.True(machine.Device.RunFrames(() => bonus.Children.Count > 0, Wait));
            var (coins, balance) = (machine.Session.CurrentCoins, machine.State(gameId).userStatus.balanceInCoins);
            for (var taps = 0; bonus.Children.Count > 0; taps++)
            {
                Assert.True(taps < 40);
                machine.Device.RunFrames(() => bonus.Descendants().OfType<ButtonNode>().Any(b => !b.Disabled), TimeSpan.FromSeconds(2));
                var item = bonus.Descendants().OfType<ButtonNode>().FirstOrDefault(b => !b.Disabled);
                if (item != null)
                    machine.Tap(item);
            }

            var state = machine.State(gameId);
            Assert.True(state.bonusGameCompleted);
            Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
            machine.Spin();
        }

        /// <summary>
        /// Slot100's start params leave the sub-game id out: its bonus plays MiniGame100 (the room its spin drew: the
        /// beanstalk or the giants' cave) all the same.
        /// </summary>
        [Fact]
        public void Slot100sBonusPlaysMiniGame100ThroughItsStepsAndTheMachineGoesOn()
        {
            WithDealt(100, "10", machine => PlaysItsMinigameToItsEnd(machine, 100));
        }

        /// <summary>MiniGame124's items are picked until a collect, its last step, which reveals the others and ends it.</summary>
        [Fact]
        public void Slot124sBonusPlaysMiniGame124ToItsCollectAndTheMachineGoesOn()
        {
            WithDealt(124, "10", machine => PlaysItsMinigameToItsEnd(machine, 124));
        }
    }
}
