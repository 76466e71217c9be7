using System;
using AndroidHost;
using BrivaRix.Tests.Start;
using Monosyne.Scene.V3;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>
        /// A machine built on the common components module alone (Slot66) plays on its reels game's game logic: from
        /// the lobby each spin takes its bet, its win is paid, and the session's balance is the server's.
        /// </summary>
        [Fact]
        public void AMachineOnItsReelsGamesGameLogicSpinsAtItsBetAndIsPaidItsWins()
        {
            FromTheLobby(66, machine =>
            {
                for (long won = 0, spins = 0; won == 0; spins++)
                {
                    Assert.True(spins < 40);
                    var balance = machine.Session.CurrentCoins;
                    machine.Spin();
                    machine.Device.RunFrames(() => false, TimeSpan.FromMilliseconds(300));
                    var state = machine.State(66);
                    won = state.lastSpinResult.winAmount;
                    Assert.Equal(balance - 100 * 20 + won, machine.Session.CurrentCoins);
                    Assert.Equal(state.userStatus.balanceInCoins, machine.Session.CurrentCoins);
                }
            });
        }

        /// <summary>
        /// The back key pressed once Slot51's dealt scatter stopped returns to the lobby, which opens the machine again:
        /// its free spins go on from the server's state with the footer in its free spins mode, to their end, and the
        /// machine spins on at its bet.
        /// </summary>
        [Fact]
        public void Slot51sFreeSpinsLeftForTheLobbyGoOnWhenItOpensTheMachineAgain()
        {
            WithDealt(51, "9", machine =>
            {
                machine.Device.PressBack();
                Assert.True(machine.Device.RunFrames(() => Lobby.IsShown(machine.Device.Activity), Wait));
                var started = machine.Reels.Started;
                machine.Device.TapGameIcon(machine.Container, 51);
                Assert.True(machine.Device.RunFrames(() => machine.Reels.Started > started, Wait));
                Assert.True(machine.Shown<AbstractNode>("slot/freespinsPanel.object").Visible);
                Assert.Equal("10", machine.Shown<BitmapTextNode>("infoText").TextRenderer.Text);
                Assert.True(machine.Device.RunFrames(() => machine.State(51).lastSpinResult is { freeSpins: 0, totalFreeSpins: 10 }, Wait));
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));

                var balance = machine.Session.CurrentCoins;
                machine.Spin();
                var state = machine.State(51);
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, machine.Session.CurrentCoins);
                Assert.Equal(state.userStatus.balanceInCoins, machine.Session.CurrentCoins);
            });
        }
    }
}
