/*
 * End-to-end tests that start the whole app with game 4 or 61 and a reel config, then drive it
 * through device taps and the back key. Each wait polls RunFrames with a condition and a time
 * limit, so a failed wait returns false and fails an Assert.True. The tests check stage changes,
 * coin balance and, through a log-line callback, the count of spin requests sent for machine 4.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using AndroidHost;
using Autofac;
using BrivaRix.Tests.Host;
using BrivaRix.Tests.Zalvetia;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Events;
using Slots.Common.StagesBase;
using Xunit;
using ZALVETIA.Common.Stages;

namespace BrivaRix.Tests.Start
{
    /// <summary>
    /// The xUnit collection keeps these tests from running in parallel with the other tests in the
    /// AppContainerTests collection.
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public class MachineFromLobbyTests
    {
        /// <summary>
        /// Slot4's reel strips, and how its reels spin, in milliseconds.
        /// </summary>
        private const string GameConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1]},\"staticConfig\":{\"spinedReels\":" +
            "[[1,2,3,4,5],[2,3,4,5,6],[3,4,5,6,7],[4,5,6,7,8],[5,6,7,8,9]]},\"regularSpinConfig\":{\"spinSpeed\":4000," +
            "\"accelerationDuration\":100,\"spinStartDelay\":20,\"spinStopDelay\":20,\"continueDuration\":100}}";

        /// <summary>
        /// Counts machine stage runs; the frame loop reads Count as the sign that a machine opened.
        /// </summary>
        private class MachineRuns : IListener<MachineStageRunEvent>
        {
            public int Count;

            public void Handle(MachineStageRunEvent message) => Count++;
        }

        /// <summary>
        /// From the app's start: in the lobby a locked game's icon opens nothing, an open game's icon opens its machine,
        /// whose spin button spins it for the total bet, and the back key leaves it for the lobby.
        /// </summary>
        [Fact]
        public void AGameIconOpensItsMachineWhichSpinsAndTheBackKeyReturnsToTheLobby()
        {
            ReelsGameFactoryTests.InTheApp(4, GameConfig, (container, device) =>
            {
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), TimeSpan.FromSeconds(30)));
                var stages = container.Resolve<IStageManager>();
                // Kept so the test can show that tapping game 27's icon leaves this same stage
                // current.
                var lobbyStage = stages.CurrentStage;
                var runs = new MachineRuns();
                container.Resolve<IEventAggregator>().AddListener(runs, true);

                device.TapGameIcon(container, 27);
                // One second of frames gives the tap on game 27's icon time to cause a stage
                // change before the assertion.
                device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                Assert.Same(lobbyStage, stages.CurrentStage);

                device.TapGameIcon(container, 4);
                // The first run event marks that game 4's machine has opened.
                Assert.True(device.RunFrames(() => runs.Count == 1, TimeSpan.FromSeconds(30)));
                var machine = Assert.IsAssignableFrom<ISlotStage>(container.Resolve<IStageHolder<ISlotStage>>().CurrentStage);
                Assert.False(Lobby.IsShown(device.Activity));
                var session = container.Resolve<IGameSession>();
                var balance = session.CurrentCoins;
                // The total bet is read from the screen text, which may carry invariant-culture
                // thousands separators, for example "1,000" parses to 1000.
                var totalBet = long.Parse(device.OnSlotScreen<BitmapTextNode>("totalBetText").TextRenderer.Text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                device.Tap(device.OnSlotScreen<ButtonNode>("spin_button"));
                Assert.True(device.RunFrames(() => session.CurrentCoins != balance, TimeSpan.FromSeconds(30)));
                // Expects exactly the bet taken: with a balance of 5,000 and a bet of 1,000, the
                // new balance is 4,000.
                Assert.Equal(balance - totalBet, session.CurrentCoins);

                device.PressBack();
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), TimeSpan.FromSeconds(10)));
                Assert.IsType<LobbyStage>(stages.CurrentStage);
                // Leaving the machine must cancel its stage token as well as showing the lobby.
                Assert.True(machine.StageCancellationToken.IsCancellationRequested);
            });
        }

        /// <summary>
        /// From the app's start: the auto spins panel's count of spins runs out, and then the spin button spins the machine
        /// again, as before the auto spins.
        /// </summary>
        [Fact]
        public void AfterItsAutoSpinsRunOutAMachineSpinsOnAClick()
        {
            // Incremented from the log callback and read inside the frame loop, so it is accessed
            // through Interlocked and Volatile.
            var spins = 0;
            ReelsGameFactoryTests.InTheApp(4, GameConfig, (container, device) =>
            {
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), TimeSpan.FromSeconds(30)));
                device.TapGameIcon(container, 4);
                Assert.True(device.RunFrames(() => device.ShownButton("Slot/Screen/scene.object", "spin_button") != null, TimeSpan.FromSeconds(30)));
                device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                device.Tap(device.ShownButton("Slot/Screen/scene.object", "spinsVal0Button"));
                // Waits until 10 spin requests have been logged, then runs 2 more seconds to prove
                // no 11th request is sent without a click.
                Assert.True(device.RunFrames(() => Volatile.Read(ref spins) == 10, TimeSpan.FromSeconds(60)));
                device.RunFrames(() => false, TimeSpan.FromSeconds(2));
                Assert.Equal(10, Volatile.Read(ref spins));

                device.Tap(device.ShownButton("Slot/Screen/scene.object", "spin_button"));
                // The 11th request may only come from this tap on the spin button.
                Assert.True(device.RunFrames(() => Volatile.Read(ref spins) == 11, TimeSpan.FromSeconds(10)));
            }, line =>
            {
                // Each logged line containing machine 4's spin path counts as one spin request.
                if (line.Contains("/machines/4/spin"))
                    Interlocked.Increment(ref spins);
            });
        }

        /// <summary>
        /// From the app's start: a machine that greets with its start popup (Slot61) takes no spin until the popup's
        /// button closes it.
        /// </summary>
        [Fact]
        public void AMachinesStartPopupHoldsItsSpinsUntilItsButtonClosesIt()
        {
            ReelsGameFactoryTests.InTheApp(61, GameConfig, (container, device) =>
            {
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), TimeSpan.FromSeconds(30)));
                device.TapGameIcon(container, 61);
                Assert.True(device.RunFrames(() => device.ShownButton("StartSlotPopup", "back_button") != null, TimeSpan.FromSeconds(30)));
                var session = container.Resolve<IGameSession>();
                var balance = session.CurrentCoins;
                // Tapped while the start popup is shown; one second later the coins must not have
                // changed.
                device.Tap(device.ShownButton("Slot/Screen/scene.object", "spin_button"));
                device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                Assert.Equal(balance, session.CurrentCoins);

                device.Tap(device.ShownButton("StartSlotPopup", "back_button"));
                // Taps spin again on each pass and gives it up to a second to change the coins,
                // for up to 30 seconds in all, so a tap that lands before spins are accepted is
                // simply retried.
                Assert.True(device.RunFrames(() =>
                {
                    device.Tap(device.ShownButton("Slot/Screen/scene.object", "spin_button"));
                    return device.RunFrames(() => session.CurrentCoins != balance, TimeSpan.FromSeconds(1));
                }, TimeSpan.FromSeconds(30)));
            });
        }
    }
}
