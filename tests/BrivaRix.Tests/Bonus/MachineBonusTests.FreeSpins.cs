using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AndroidHost;
using BrivaRix.Tests.Start;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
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
        /// A spin that deals a scatter and a bonus at once on Slot29, whose bonus names no minigame: the bonus is cancelled
        /// once, then the scatter's free spins play between their popups, and the machine spins on at its bet.
        /// </summary>
        [Fact]
        public void AScatterAndABonusOfOneSpinPlayTheBonusOnceThenTheFreeSpinsAndTheMachineSpinsOn()
        {
            var cancels = 0;
            WithDealt(29, "10", machine =>
            {
                var started = machine.Reels.Started;
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                Assert.Equal((true, 1), (machine.State(29).lastSpinResult.scatter, cancels));
                Close(machine, "StartFreeSpinsPopup", "start_button");
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait));
                var spin = machine.State(29).lastSpinResult;
                Assert.Equal((0, spin.totalFreeSpins), (spin.freeSpins, machine.Reels.Started - started));
                Close(machine, "EndFreeSpinsPopup", "back_button");
                var balance = machine.State(29).userStatus.balanceInCoins;
                machine.Spin();
                var state = machine.State(29);
                Assert.Equal((0, balance - 100 * 20 + state.lastSpinResult.winAmount), (state.lastSpinResult.totalFreeSpins, state.userStatus.balanceInCoins));
            }, line =>
            {
                if (line.Contains("/machines/29/bonus/cancel-restore"))
                    Interlocked.Increment(ref cancels);
            }, "9");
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

        /// <summary>
        /// Slot61's end popup, over the machine's auto spins (which go on beneath it), closed by a tap on its back_button
        /// just after an auto spin went out, while that spin's reels run: the tap presses nothing beneath the popup, and
        /// the machine goes on with its auto spins; once they are stopped, a click spins it at its bet.
        /// </summary>
        [Fact]
        public void TheEndPopupClosedByATapDuringAnAutoSpinPressesNothingBeneathItAndTheMachineSpinsOn()
        {
            var spins = 0;
            WithDealt(61, "9", machine =>
            {
                var (device, screen) = (machine.Device, "Slot/Screen/scene.object");
                Assert.True(device.RunFrames(() => device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                Close(machine, "StartFreeSpinsPopup", "start_button");
                machine.Tap(device.ShownButton(screen, "spinsVal0Button"));
                Assert.True(device.RunFrames(() => device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait * 2));
                // The popup shows with its scale brought from nothing to full (its back_button has no place till then).
                device.RunFrames(() => false, System.TimeSpan.FromSeconds(1));

                // The popup's blank scene places its back_button on the placeholders' walk, over no button of the machine
                // or the top panel, where a tap could press nothing beneath; a real one lies over the machine: it is put
                // over the spin_button (a press of which stops the auto spins). A widget under the tap's point that has
                // the touch go down on it is pressed.
                var back = device.ShownButton("EndFreeSpinsPopup", "back_button");
                back.Position = back.Parent.CalculateWorldToLocal(device.ShownButton(screen, "spin_button").CalculateLocalToWorld(Vector2D.Zero));
                var at = back.CalculateLocalToWorld(new Vector2D(back.TouchableArea.Width / 2f, back.TouchableArea.Height / 2f));
                var beneath = device.Activity.Game.Children.OfType<AbstractNode>().Where(n => n.Id != "EndFreeSpinsPopup")
                    .SelectMany(n => n.Descendants()).OfType<WidgetNode>().Where(w => !w.Disabled && w.IsInPoint(new Point((int) at.X, (int) at.Y))).ToList();
                Assert.NotEmpty(beneath);
                var pressed = new List<string>();
                foreach (var widget in beneath)
                    widget.TouchEvent += (_, touch) =>
                    {
                        if (touch is TouchEvent) pressed.Add(widget.Id);
                    };

                // An auto spin starts beneath the popup; just after its request went out, before its reels stop, the tap
                // closes the popup.
                var started = machine.Reels.Started;
                Assert.True(device.RunFrames(() => machine.Reels.Started > started, Wait));
                var (stopped, asked) = (machine.Reels.Stopped, Volatile.Read(ref spins));
                Assert.True(device.RunFrames(() => Volatile.Read(ref spins) > asked, Wait));
                Assert.Equal(stopped, machine.Reels.Stopped);
                machine.Tap(back);
                Assert.True(device.RunFrames(() => device.ShownButton("EndFreeSpinsPopup", "back_button") == null, Wait));
                Assert.Empty(pressed);
                // The auto spins go on: two more go out after the one under way.
                Assert.True(device.RunFrames(() => Volatile.Read(ref spins) > asked + 2, Wait));

                // A click on spin_button stops the auto spins; then one spins the machine at its bet.
                machine.Tap(device.ShownButton(screen, "spin_button"));
                device.RunFrames(() => false, System.TimeSpan.FromSeconds(3));
                var (spun, balance) = (Volatile.Read(ref spins), machine.State(61).userStatus.balanceInCoins);
                device.RunFrames(() => false, System.TimeSpan.FromSeconds(3));
                Assert.Equal(spun, Volatile.Read(ref spins));
                machine.Spin();
                var state = machine.State(61);
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, state.userStatus.balanceInCoins);
            }, line =>
            {
                if (line.Contains("/machines/61/spin"))
                    Interlocked.Increment(ref spins);
            });
        }

        /// <summary>
        /// The back key pressed during the free spins of a machine on the game state machine (Slot4) returns to the lobby,
        /// which opens the machine again: the free spins left are played from the server's state to the end popup, and
        /// the machine spins on at its bet.
        /// </summary>
        [Fact]
        public void Slot4sFreeSpinsLeftForTheLobbyGoOnWhenItOpensTheMachineAgain()
        {
            WithDealt(4, "9", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                Close(machine, "StartFreeSpinsPopup", "start_button");
                var started = machine.Reels.Started;
                Assert.True(machine.Device.RunFrames(() => machine.Reels.Started > started + 1, Wait));
                machine.Device.PressBack();
                Assert.True(machine.Device.RunFrames(() => Lobby.IsShown(machine.Device.Activity), Wait));
                machine.Device.RunFrames(() => false, System.TimeSpan.FromSeconds(1));
                var left = machine.State(4).lastSpinResult.freeSpins;
                Assert.True(left > 0);

                started = machine.Reels.Started;
                machine.Device.TapGameIcon(machine.Container, 4);
                Assert.True(machine.Device.RunFrames(() => machine.Reels.Started > started, Wait));
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait));
                Assert.Equal((0, left), (machine.State(4).lastSpinResult.freeSpins, machine.Reels.Started - started));
                Close(machine, "EndFreeSpinsPopup", "back_button");

                var balance = machine.State(4).userStatus.balanceInCoins;
                machine.Spin();
                var state = machine.State(4);
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, state.userStatus.balanceInCoins);
            });
        }
    }
}
