using System.Linq;
using BrivaRix.Tests.Start;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    public partial class MachineBonusTests
    {
        /// <summary>Taps the shown popup's button until the popup is gone.</summary>
        private static void Close(Machine machine, string popup, string button) =>
            Assert.True(machine.Device.RunFrames(() =>
            {
                machine.Tap(machine.Device.ShownButton(popup, button));
                return machine.Device.RunFrames(() => machine.Device.ShownButton(popup, button) == null, System.TimeSpan.FromSeconds(1));
            }, Wait));

        /// <summary>
        /// The free spins of a machine whose builder takes the popup event sender out and adds the popups itself (Slot29):
        /// they open on the machine's own Scatter and EndOfFreeSpins and each holds it until closed.
        /// </summary>
        [Fact]
        public void TheFreeSpinsPopupsOfAMachineWithoutThePopupSenderHoldItsOwnStartAndEnd()
        {
            WithDealt(29, "9", machine =>
            {
                var started = machine.Reels.Started;
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                machine.Device.RunFrames(() => false, System.TimeSpan.FromSeconds(1));
                Assert.Equal(started, machine.Reels.Started);
                Close(machine, "StartFreeSpinsPopup", "start_button");
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait));
                var spin = machine.State(29).lastSpinResult;
                Assert.Equal((0, spin.totalFreeSpins), (spin.freeSpins, machine.Reels.Started - started));
                Close(machine, "EndFreeSpinsPopup", "back_button");
                machine.Spin();
                Assert.Equal(0, machine.State(29).lastSpinResult.totalFreeSpins);
            });
        }

        /// <summary>
        /// Slot1 goes past its scatter on its own and shows only the end popup: its free spins' win lines blink as its
        /// free spin config says, and the end popup holds the machine until closed.
        /// </summary>
        [Fact]
        public void FreeSpinsWithWinLinesPlayToTheEndPopupOfAMachineThatShowsOnlyThat()
        {
            WithDealt(1, "9", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait * 4));
                Assert.Equal(0, machine.State(1).lastSpinResult.freeSpins);
                Close(machine, "EndFreeSpinsPopup", "back_button");
                machine.Spin();
                Assert.Equal(0, machine.State(1).lastSpinResult.totalFreeSpins);
            });
        }

        /// <summary>
        /// Slot61's free spins popups, which its builder puts after its popup event sender, read the start game response
        /// provider the builder puts before them.
        /// </summary>
        [Fact]
        public void TheFreeSpinsStartPopupOfAMachineOnTheCommonComponentsReadsItsResponse()
        {
            WithDealt(61, "9", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                Close(machine, "StartFreeSpinsPopup", "start_button");
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait * 2));
                Assert.Equal(0, machine.State(61).lastSpinResult.freeSpins);
                Close(machine, "EndFreeSpinsPopup", "back_button");
                machine.Spin();
            });
        }
    }
}
