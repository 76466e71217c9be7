using Monosyne.Scene.V3;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>MiniGame1: three rounds of items, then the result's collect.</summary>
        [Fact]
        public void Slot1sBonusPlaysMiniGame1ThroughItsRoundsAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(1, "10", machine => PlaysItsMinigameToItsEnd(machine, 1));
        }

        /// <summary>MiniGame14: the arena's first level, its intro, its tiles until the last fail, the end's collect.</summary>
        [Fact]
        public void Slot14sBonusPlaysMiniGame14sFirstLevelToItsEndAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(14, "10", machine => PlaysItsMinigameToItsEnd(machine, 14, 500));
        }

        [Fact]
        public void Slot30sBonusPlaysItsCardsToTheFourthOfAPrizeAndTheMachineGoesOnWithThatPrize()
        {
            WithDealt(30, "10", machine => PlaysItsMinigameToItsEnd(machine, 30));
        }

        [Fact]
        public void Slot32sBonusPlaysTheGardenOfThePickedCharacterToItsLastPickAndTheMachineGoesOnWithItsPrizes()
        {
            WithDealt(32, "10", machine => PlaysItsMinigameToItsEnd(machine, 32));
        }

        /// <summary>MiniGame58, levels of one pick, goes to its result when the server closes the bonus.</summary>
        [Fact]
        public void Slot58sBonusPlaysItsLevelsToTheirEnd()
        {
            WithDealt(58, "10", machine => PlaysItsMinigameToItsEnd(machine, 58));
        }

        /// <summary>MiniGame51, a collect game on the reels game's game logic, ends when a kind of item is found three times.</summary>
        [Fact]
        public void Slot51sBonusPlaysMiniGame51ToItsEndAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(51, "10", machine => PlaysItsMinigameToItsEnd(machine, 51));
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
