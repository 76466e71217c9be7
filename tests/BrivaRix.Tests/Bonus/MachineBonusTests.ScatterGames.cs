/*
 * Drives machines 30 and 66 through a scatter bonus set up by WithDealt and checks that the
 * features run in order. The bonus must finish with no reel start, then exactly ten free spins
 * play, and afterwards a regular spin charges the bet. Both tests poll with Device.RunFrames until
 * a condition holds or Wait runs out, and they read the server state through State with the
 * machine's id.
 */
using System;
using System.Linq;
using BrivaRix.Tests.Start;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        [Fact]
        public void AScatterOfAPickGamePaysThePickedPrizeThenPlaysItsFreeSpinsAndTheMachineSpinsOnAtItsBet()
        {
            WithDealt(30, "9", machine =>
            {
                // The pick game shows in the slot scene's scatter holder, before the free spins' start popup.
                var holder = machine.Shown<AbstractNode>("scatterHolder");
                // Waits for the pick item before taking the reel-start and balance snapshot, so
                // later differences count only what the pick and the free spins add.
                Assert.True(machine.Device.RunFrames(() => holder.Descendants().OfType<ButtonNode>().Any(b => b.Id == "item_0"), Wait));
                var (started, balance) = (machine.Reels.Started, machine.State(30).userStatus.balanceInCoins);
                machine.Tap(holder.Descendants().OfType<ButtonNode>().Single(b => b.Id == "item_0"));
                // The holder empties once the pick game closes, and by then the picked prize must
                // be in the balance.
                Assert.True(machine.Device.RunFrames(() => holder.Children.Count == 0, Wait));
                Assert.True(machine.State(30).userStatus.balanceInCoins > balance);

                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                // No spin may start between the pick and the start popup.
                Assert.Equal(started, machine.Reels.Started);
                Close(machine, "StartFreeSpinsPopup", "start_button");
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait));
                // An extra second of frames lets any late spin or state update arrive before
                // counting; a stray spin would make the count exceed 10.
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                var spin = machine.State(30).lastSpinResult;
                // All ten free spins have played: none left, ten in total, and ten reel starts
                // since the snapshot.
                Assert.Equal((0, 10, 10), (spin.freeSpins, spin.totalFreeSpins, machine.Reels.Started - started));
                machine.Tap(machine.Device.ShownButton("EndFreeSpinsPopup", "back_button"));
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") == null, Wait));

                balance = machine.State(30).userStatus.balanceInCoins;
                machine.Spin();
                var state = machine.State(30);
                // A regular spin costs 100 * 20 coins and adds its win. For example, a balance of
                // 50,000 with a win of 300 ends at 48,300.
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, state.userStatus.balanceInCoins);
                // A totalFreeSpins of 0 shows that the free spin round is over.
                Assert.Equal(0, state.lastSpinResult.totalFreeSpins);
            });
        }

        /// <summary>
        /// Slot66's scatter (on its reels game's game logic) opens its selector popup; the pick's result closes it, and
        /// the picked free spins (the server's first option, 10) play to their end before the machine spins on at its bet.
        /// </summary>
        [Fact]
        public void AScatterSelectorPlaysThePickedFreeSpinsToTheirEndAndTheMachineSpinsOnAtItsBet()
        {
            WithDealt(66, "9", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("Slot66ScatterSelectorPopup", "item_0") != null, Wait));
                var started = machine.Reels.Started;
                // A full second with the selector open must not start the reels.
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                Assert.Equal(started, machine.Reels.Started);
                machine.Tap(machine.Device.ShownButton("Slot66ScatterSelectorPopup", "item_0"));
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("Slot66ScatterSelectorPopup", "item_0") == null, Wait));
                // Waits until ten spins have started since the snapshot and every started spin has
                // stopped.
                Assert.True(machine.Device.RunFrames(() => machine.Reels.Started - started == 10 && machine.Reels.Stopped == machine.Reels.Started, Wait));
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                var spin = machine.State(66).lastSpinResult;
                Assert.Equal((0, 10, 10), (spin.freeSpins, spin.totalFreeSpins, machine.Reels.Started - started));

                var balance = machine.State(66).userStatus.balanceInCoins;
                machine.Spin();
                var state = machine.State(66);
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, state.userStatus.balanceInCoins);
                Assert.Equal(0, state.lastSpinResult.totalFreeSpins);
            });
        }
    }
}
