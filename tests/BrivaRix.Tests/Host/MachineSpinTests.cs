using System;
using System.Linq;
using Autofac;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Slot;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Shared;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using UserService.Authorization;
using Xunit;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.Host
{
    [Collection(nameof(AppContainerTests))]
    public class MachineSpinTests
    {
        /// <summary>
        /// How Slot22's reels spin, in milliseconds, and how often a win line blinks (no count blinks it for good).
        /// </summary>
        private const string GameConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1]},\"regularSpinConfig\":{\"spinSpeed\":4000," +
            "\"accelerationDuration\":100,\"spinStartDelay\":20,\"spinStopDelay\":20,\"continueDuration\":100,\"blinkDuration\":50,\"blinkIterations\":1}}";

        /// <summary>
        /// What the footer hears: the reels starting and stopping, the total bet and the wins.
        /// </summary>
        private class Footer : IListener<Accelerate>, IListener<Stop>, IListener<BetChanged>, IListener<SlotEvents.Win>
        {
            public int Started, Stopped;
            public long TotalBet, Won;

            public void Handle(Accelerate message) => Started++;

            public void Handle(Stop message) => Stopped++;

            public void Handle(BetChanged message) => TotalBet = message.TotalBet;

            public void Handle(SlotEvents.Win message) => Won += message.Count;
        }

        /// <summary>
        /// A spin press charges the total bet and spins through the loopback server's spin (its wins come with the
        /// server's balance as the reels stop), and the machine comes back to Idle, where the next press spins again; auto spins spin again at Idle by themselves.
        /// </summary>
        [Fact]
        public void ALoadedMachineSpinsOnTheFootersPressAndAgainAtIdleAndRunsItsAutoSpins()
        {
            ReelsGameFactoryTests.InTheApp(22, GameConfig, (container, device) =>
            {
                var login = container.Resolve<IAuthorizationContextProvider>();
                Assert.True(device.RunFrames(() => login.IsLoggedIn(), TimeSpan.FromSeconds(30)));
                using var factory = container.Resolve<ReelsGameFactory>();
                var game = factory.Create(new GameInfo(22), false, new SlotFeatures());
                device.Activity.Game.Add(game);
                // The scene's last reel's last icon cell: five reels of three icons, 200 apart.
                game.Children.First().BfSearch<GameComponent>("icons_holder").BfSearch<GameComponent>("slot_end").GetTransformModel().Position =
                    new Vector2D(800, 400);
                var load = factory.LoadAsync();
                Assert.True(device.RunFrames(() => load.IsCompleted, TimeSpan.FromSeconds(30)));
                load.GetAwaiter().GetResult();
                var session = container.Resolve<IGameSession>();
                var events = container.Resolve<IEventAggregator>();
                var footer = new Footer();
                events.AddListener(footer, true);
                events.SendMessageAsync<BetIncreasePressed>();
                Assert.True(device.RunFrames(() => footer.TotalBet > 0, TimeSpan.FromSeconds(5)));
                var balance = session.CurrentCoins;

                for (var spin = 1; spin <= 2; spin++)
                {
                    events.SendMessageAsync<SpinPressed>();
                    // The win is told after the reels stop.
                    Assert.True(device.RunFrames(() => footer.Stopped == spin && balance - spin * footer.TotalBet + footer.Won == session.CurrentCoins,
                        TimeSpan.FromSeconds(30)));
                    // The no-win lines, then Idle.
                    device.RunFrames(() => false, TimeSpan.FromSeconds(1));
                }

                events.SendMessageAsync(new AutoSpinEvents.Start(2));
                Assert.True(device.RunFrames(() => footer.Stopped == 4, TimeSpan.FromSeconds(60)));
                // The second auto spin was the last: no third starts at Idle.
                device.RunFrames(() => false, TimeSpan.FromSeconds(2));
                Assert.Equal(4, footer.Started);
                Assert.Equal(balance - 4 * footer.TotalBet + footer.Won, session.CurrentCoins);
            });
        }
    }
}
