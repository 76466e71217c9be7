using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AndroidHost;
using Autofac;
using BrivaRix.Tests.Host;
using BrivaRix.Tests.Start;
using BrivaRix.Tests.Zalvetia;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V2ToV3Migration;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.DeviceInfo;
using Slots.Common.Slot;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Events.ReelsEvents;
using Xunit;

namespace BrivaRix.Tests.Bonus
{
    /// <summary>
    /// From the app's start, through the device's touch panel: a machine of the lobby whose bonus (or scatter) is dealt
    /// through the custom cheat (a long touch on the reels opens the cheat panel, where the top row's first three cells
    /// take the bonus icon 10, or the scatter icon 9; its spins button closes it for the next spin).
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public partial class MachineBonusTests
    {
        private const string GameConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1],\"anticipationReels\":[[]]},\"staticConfig\":{\"spinedReels\":" +
            "[[1,2,3,4,5],[2,3,4,5,6],[3,4,5,6,7],[4,5,6,7,8],[5,6,7,8,9]]},\"regularSpinConfig\":{\"spinSpeed\":4000,\"accelerationDuration\":100," +
            "\"spinStartDelay\":20,\"spinStopDelay\":20,\"continueDuration\":100,\"blinkDuration\":50,\"blinkIterations\":1}," +
            "\"freeSpinConfig\":{\"spinSpeed\":4000,\"accelerationDuration\":100,\"spinStartDelay\":20,\"spinStopDelay\":20,\"continueDuration\":100," +
            "\"blinkDuration\":50,\"blinkIterations\":1}}";

        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        private class Reels : IListener<Accelerate>, IListener<Stop>
        {
            public int Started, Stopped;

            public void Handle(Accelerate message) => Started++;

            public void Handle(Stop message) => Stopped++;
        }

        private class Machine
        {
            public IContainer Container;
            public AndroidDevice Device;
            public IGameSession Session;
            public IGameService Games;
            public Reels Reels = new Reels();

            /// <summary>The node of the machine's screen, beneath any popup.</summary>
            public T Shown<T>(string id) where T : AbstractNode => Device.OnSlotScreen<T>(id);

            public void Tap(WidgetNode widget) => Device.Tap(widget);

            /// <summary>A spin, its button tapped until the machine takes it (at idle), until its reels stop.</summary>
            public void Spin()
            {
                var (started, stopped) = (Reels.Started, Reels.Stopped);
                Assert.True(Device.RunFrames(() =>
                {
                    Tap(Shown<ButtonNode>("spin_button"));
                    return Device.RunFrames(() => Reels.Started > started, TimeSpan.FromSeconds(1));
                }, Wait));
                Assert.True(Device.RunFrames(() => Reels.Stopped > stopped, Wait));
            }

            public StartGameResponse State(int gameId)
            {
                var state = Games.StateAsync(gameId);
                Assert.True(Device.RunFrames(() => state.IsCompleted, Wait));
                return state.Result;
            }
        }

        /// <summary>
        /// Opens the game's machine from the lobby (Slot61's start popup closed) and goes on with the test once it is
        /// shown. The server's log of each request, before its answer, goes to serverLog.
        /// </summary>
        private static void FromTheLobby(int gameId, Action<Machine> test, Action<string> serverLog = null)
        {
            ReelsGameFactoryTests.InTheApp(gameId, GameConfig, (container, device) =>
            {
                var machine = new Machine { Container = container, Device = device, Session = container.Resolve<IGameSession>(), Games = container.Resolve<IGameService>() };
                container.Resolve<IEventAggregator>().AddListener(machine.Reels, true);
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), Wait));
                device.TapGameIcon(container, gameId);
                Assert.True(device.RunFrames(() => !Lobby.IsShown(device.Activity), Wait));
                // Slot61 greets with its start popup and spins once it is closed.
                if (gameId == 61)
                {
                    Assert.True(device.RunFrames(() => device.ShownButton("StartSlotPopup", "back_button") != null, Wait));
                    Close(machine, "StartSlotPopup", "back_button");
                }
                device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                test(machine);
            }, serverLog);
        }

        /// <summary>
        /// Opens the game's machine from the lobby and spins it once, then deals three of the icon (and three of andIcon)
        /// with the cheat panel and the next spin; the test goes on from the bonus (icon 10) or scatter (icon 9) dealt. The
        /// server's log of each request, before its answer, goes to serverLog.
        /// </summary>
        private static void WithDealt(int gameId, string icon, Action<Machine> test, Action<string> serverLog = null, string andIcon = null)
        {
            FromTheLobby(gameId, machine =>
            {
                machine.Spin();

                var area = Descendants(machine.Shown<AbstractNode>("slot_holder")).OfType<AbstractCheatArea>().Single();
                // A point of the area that no widget covers: the reels' area holds other placeholders too.
                var widgets = machine.Device.Activity.Game.Children.OfType<AbstractNode>().SelectMany(n => n.Descendants()).OfType<WidgetNode>().ToList();
                var free = Enumerable.Range(0, area.TouchableArea.Width / 10 * (area.TouchableArea.Height / 10))
                    .Select(i => area.CalculateLocalToWorld(new Vector2D(i % (area.TouchableArea.Width / 10) * 10 + 5, i / (area.TouchableArea.Width / 10) * 10 + 5)))
                    .First(at => !widgets.Any(w => w.IsInPoint(new Point((int) at.X, (int) at.Y))));
                machine.Device.Touch(free, TimeSpan.FromSeconds(1));
                var cells = machine.Shown<AbstractNode>("CheatHolder").Descendants().OfType<ButtonNode>().ToList();
                ButtonNode Icon(string dealt) => machine.Shown<AbstractNode>("IconsHolder").Descendants().OfType<ButtonNode>()
                    .Single(cell => cell.Descendants().OfType<BitmapTextNode>().Single().TextRenderer.Text == dealt);
                foreach (var (cell, at) in cells.Take(andIcon == null ? 3 : 6).Select((cell, at) => (cell, at)))
                {
                    machine.Tap(cell);
                    machine.Tap(Icon(at < 3 ? icon : andIcon));
                }
                machine.Tap(machine.Shown<ButtonNode>("SpinsBtn"));
                machine.Spin();
                try
                {
                    test(machine);
                }
                finally
                {
                    // The cheat panel's window stays in the app's settings (one for the process): the cells after
                    // the first three, which other tests leave as they are, go with it.
                    if (andIcon != null)
                        machine.Container.Resolve<IKeyValueStorage>().Remove("CustomCheat");
                }
            }, serverLog);
        }

        private static IEnumerable<GameComponent> Descendants(GameComponent component) =>
            component.GetChildren().Concat(component is Node2SceneObject holder ? new[] { holder.SceneObject } : new GameComponent[0])
                .SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>
        /// Taps the first item each round of the bonus's minigame takes (the pause after each tap lets a round's
        /// animation end) until it closes; its win is the balance's, and the machine spins on.
        /// </summary>
        private static void PlaysItsMinigameToItsEnd(Machine machine, int gameId, int pauseMs = 0)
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
                machine.Device.RunFrames(() => false, TimeSpan.FromMilliseconds(pauseMs));
            }

            var state = machine.State(gameId);
            Assert.True(state.bonusGameCompleted);
            Assert.Equal(state.userStatus.balanceInCoins - balance, machine.Session.CurrentCoins - coins);
            machine.Spin();
        }

        /// <summary>Slot4's bonus: its start, chests, treasures, tomb and result.</summary>
        [Fact]
        public void ABonusPlaysTheMachinesMinigameThroughItsItemsAndTheMachineGoesOnWithTheBonusWin()
        {
            WithDealt(4, "10", machine => PlaysItsMinigameToItsEnd(machine, 4));
        }

        [Fact]
        public void ABonusThatNamesNoMinigameIsCancelledAndTheMachineGoesOn()
        {
            WithDealt(42, "10", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.State(42).bonusGameCompleted, Wait));
                Assert.Empty(machine.Shown<AbstractNode>("bonus_holder").Children);
                machine.Spin();
            });
        }

        [Fact]
        public void AScatterPlaysItsTenFreeSpinsBetweenTheirPopupsAndTheMachineSpinsOnAtItsBet()
        {
            WithDealt(59, "9", machine =>
            {
                // A popup shows over the machine, as the screen's child.
                var started = machine.Reels.Started;
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                Assert.Equal(started, machine.Reels.Started);
                machine.Tap(machine.Device.ShownButton("StartFreeSpinsPopup", "start_button"));
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") != null, Wait));
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                var spin = machine.State(59).lastSpinResult;
                Assert.Equal((0, 10, 10), (spin.freeSpins, spin.totalFreeSpins, machine.Reels.Started - started));
                machine.Tap(machine.Device.ShownButton("EndFreeSpinsPopup", "back_button"));
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("EndFreeSpinsPopup", "back_button") == null, Wait));

                var balance = machine.State(59).userStatus.balanceInCoins;
                machine.Spin();
                var state = machine.State(59);
                Assert.Equal(balance - 100 * 20 + state.lastSpinResult.winAmount, state.userStatus.balanceInCoins);
                Assert.Equal(0, state.lastSpinResult.totalFreeSpins);
            });
        }

        /// <summary>
        /// The back key pressed while the server holds a free spin's answer leaves the machine for the lobby, and the app
        /// runs on: the lobby opens the machine again.
        /// </summary>
        [Fact]
        public void LeavingAMachineWhileAFreeSpinIsAskedReturnsToALobbyThatOpensItAgain()
        {
            using var asked = new ManualResetEventSlim();
            using var answer = new ManualResetEventSlim();
            var spins = 0;
            WithDealt(59, "9", machine =>
            {
                Assert.True(machine.Device.RunFrames(() => machine.Device.ShownButton("StartFreeSpinsPopup", "start_button") != null, Wait));
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                machine.Tap(machine.Device.ShownButton("StartFreeSpinsPopup", "start_button"));
                Assert.True(machine.Device.RunFrames(() => asked.IsSet, Wait));
                machine.Device.PressBack();
                Assert.True(machine.Device.RunFrames(() => Lobby.IsShown(machine.Device.Activity), Wait));
                answer.Set();
                machine.Device.RunFrames(() => false, TimeSpan.FromSeconds(1));

                machine.Device.TapGameIcon(machine.Container, 59);
                Assert.True(machine.Device.RunFrames(() => !Lobby.IsShown(machine.Device.Activity), Wait));
            }, line =>
            {
                // The third free spin is answered only once the machine is left.
                if (line.Contains("/machines/59/spin") && ++spins == 5)
                {
                    asked.Set();
                    answer.Wait(Wait);
                }
            });
        }
    }
}
