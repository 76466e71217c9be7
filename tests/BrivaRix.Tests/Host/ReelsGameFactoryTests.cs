using System;
using System.IO;
using System.Linq;
using Autofac;
using Monosyne.Scene.V3;
using AndroidHost;
using Slots.Common;
using Slots.Common.Slot;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using UserService.Authorization;
using Xunit;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.Host
{
    [Collection(nameof(AppContainerTests))]
    public class ReelsGameFactoryTests
    {
        private const string EngineConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1]}}";

        /// <summary>
        /// A five-reel machine's config with its reel strips.
        /// </summary>
        private const string ReelsConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1]},\"staticConfig\":{\"spinedReels\":" +
            "[[1,2,3,4,5],[2,3,4,5,6],[3,4,5,6,7],[4,5,6,7,8],[5,6,7,8,9]]}}";

        /// <summary>
        /// The app launched in this process (AppContainerTests.InTheApp), with the machine's game config in its
        /// common package.
        /// </summary>
        internal static void InTheApp(int machineId, string gameConfig, Action<IContainer, AndroidDevice> test, Action<string> serverLog = null)
        {
            var package = $"game{machineId}_common";
            Directory.CreateDirectory(Path.Combine(package, "slot"));
            File.WriteAllText(Path.Combine(package, "slot", "gameConfig.json"), gameConfig);
            try
            {
                AppContainerTests.InTheApp(test, serverLog);
            }
            finally
            {
                Directory.Delete(package, true);
            }
        }

        [Fact]
        public void AWholeMachineIsMadeFromItsBuilderInTheAppsContainerWithItsScenesAndIsTheCurrentSlotUntilDisposed()
        {
            InTheApp(22, EngineConfig, (container, device) =>
            {
                var slotId = container.Resolve<ICurrentSlotIdStorage>();

                using (var factory = container.Resolve<ReelsGameFactory>())
                {
                    var game = factory.Create(new GameInfo(22), false, new SlotFeatures());

                    Assert.IsType<GraphicsSlotGame>(game);
                    Assert.Equal(new[] { "slot/scene.object", "slot/sounds.object" }, game.Children.Select(c => c.Id));
                    Assert.Equal(22, slotId.CurrentSlotId);
                }
                Assert.False(slotId.IsInSlot);
            });
        }

        [Fact]
        public void AMachineWithSeveralReelEnginesIsMadeAsAMultiEngineGameOnItsEnginesConfigs()
        {
            InTheApp(125, $"{{\"gameConfigs\":[{EngineConfig},{EngineConfig}]}}", (container, device) =>
            {
                using var factory = container.Resolve<ReelsGameFactory>();

                Assert.IsType<MultiEngineSlotGame>(factory.Create(new GameInfo(125), false, new SlotFeatures()));
            });
        }

        /// <summary>
        /// Their modules take what the shared modules register: the multi-engine icon enumerator, the win-line
        /// action factory, the reel sound models by name (Slot276), Slot273's jackpot panel config and Slot276's
        /// preloading condition.
        /// </summary>
        [Fact]
        public void MultiEngineMachinesAreMadeOnWhatTheSharedModulesRegister()
        {
            void Made(int machineId) => InTheApp(machineId, $"{{\"gameConfigs\":[{EngineConfig}]}}", (container, device) =>
            {
                using var factory = container.Resolve<ReelsGameFactory>();

                Assert.IsType<MultiEngineSlotGame>(factory.Create(new GameInfo(machineId), false, new SlotFeatures()));
            });

            Made(273);
            Made(276);
        }

        /// <summary>
        /// Slot236's generic state machine takes the default spin requestor the environment module registers, and its
        /// total win component the footer with total win and the free spins total win controller that the shared module
        /// registers.
        /// </summary>
        [Fact]
        public void AMachineOnTheGenericStateMachineIsMadeWithItsSpinRequestorAndTheFootersTotalWin()
        {
            InTheApp(236, EngineConfig, (container, device) =>
            {
                using var factory = container.Resolve<ReelsGameFactory>();

                Assert.IsType<GraphicsSlotGame>(factory.Create(new GameInfo(236), false, new SlotFeatures()));
            });
        }

        /// <summary>
        /// Slot22 keeps the common wild activator, which places its wilds from the icon render object.
        /// </summary>
        [Fact]
        public void AMachineLoadsWithTheServersStartResponseAndItsIconRenderObjects()
        {
            InTheApp(22, ReelsConfig, (container, device) =>
            {
                var login = container.Resolve<IAuthorizationContextProvider>();
                Assert.True(device.RunFrames(() => login.IsLoggedIn(), TimeSpan.FromSeconds(30)));
                using var factory = container.Resolve<ReelsGameFactory>();
                var scene = factory.Create(new GameInfo(22), false, new SlotFeatures()).Children.First();

                var load = factory.LoadAsync();
                Assert.True(device.RunFrames(() => load.IsCompleted, TimeSpan.FromSeconds(30)));

                Assert.NotNull(load.GetAwaiter().GetResult());
                Assert.Equal(1000000, container.Resolve<IGameSession>().CurrentCoins);
                Assert.Single(scene.BfSearch<AbstractNode>("icons_holder").Children.OfType<IconsNode>());
                Assert.Single(scene.BfSearch<AbstractNode>("anim_icons_holder").Children.OfType<IconsNode>());
            });
        }
    }
}
