using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AndroidHost;
using Autofac;
using GameServer;
using Slots.Common;
using Slots.Common.Slot;
using TelmeRia.PririTix.Components;
using TelmeRia.Shared;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using ZALVETIA.Common.Bootstrapper;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.Host
{
    [Collection(nameof(AppContainerTests))]
    public class ReelsGameFactoryTests
    {
        private const string EngineConfig = "{\"anticipationConfig\":{\"anticipationIcons\":[1]}}";

        /// <summary>
        /// SlotsBaseModule's registrations the machines need, and the machine's builder, until the modules
        /// themselves are in the app's container.
        /// </summary>
        private static Action<ContainerBuilder> SlotsBase<TBuilder>() => builder =>
        {
            builder.RegisterType<ReelsGameFactory>().ExternallyOwned();
            builder.RegisterType<GraphicsSlotGame>().ExternallyOwned();
            builder.RegisterType<MultiEngineSlotGame>().ExternallyOwned();
            builder.RegisterType<CurrentSlotIdStorage>().AsSelf().As<ICurrentSlotIdStorage>().SingleInstance();
            builder.RegisterType<SlotBootstrapper>().ExternallyOwned();
            builder.RegisterType<SingleEngineConfigManager>().As<ISlotConfigManager>().SingleInstance();
            builder.RegisterType<MultiEngineConfigManager>().As<IMultiEngineConfigManager>().SingleInstance();
            builder.RegisterType<MachineOpenPopupManager>().As<IMachineOpenPopupManager>().InstancePerLifetimeScope();
            builder.RegisterType<TBuilder>().ExternallyOwned();
            builder.RegisterInstance(new TestGameSession()).As<IGameSession>();
        };

        /// <summary>
        /// The app launched in this process with its home a folder of its own, and the machine's game config in its
        /// common package.
        /// </summary>
        private static void InTheApp(int machineId, string gameConfig, Action<IContainer, AndroidDevice> test)
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            var oldContext = SynchronizationContext.Current;
            var package = $"game{machineId}_common";
            using var server = new LoopbackGameServer { Log = _ => { } };
            server.Start();
            Directory.CreateDirectory(Path.Combine(package, "slot"));
            File.WriteAllText(Path.Combine(package, "slot", "gameConfig.json"), gameConfig);
            try
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
                new AndroidSystem(_ => { }).Install(home, server.Address);
                var device = new AndroidDevice(typeof(BrivaRixGame).Assembly, _ => { });
                device.Launch(0);
                var bootstrapper = (BootstrapperBase) typeof(global::BrivaRix.Android.MainActivity)
                    .GetProperty("Bootstrapper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device.Activity);
                device.RunFrames(() => bootstrapper.Container != null, TimeSpan.FromSeconds(30));
                test(bootstrapper.Container, device);
            }
            finally
            {
                Directory.Delete(package, true);
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        [Fact]
        public void AWholeMachineIsMadeFromItsBuilderInTheAppsContainerWithItsScenesAndIsTheCurrentSlotUntilDisposed()
        {
            InTheApp(22, EngineConfig, (container, _) =>
            {
                using var scope = container.BeginLifetimeScope(SlotsBase<Slot22Builder>());
                var slotId = scope.Resolve<ICurrentSlotIdStorage>();

                using (var factory = scope.Resolve<ReelsGameFactory>())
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
            InTheApp(125, $"{{\"gameConfigs\":[{EngineConfig},{EngineConfig}]}}", (container, _) =>
            {
                using var scope = container.BeginLifetimeScope(SlotsBase<Slot125Builder>());
                using var factory = scope.Resolve<ReelsGameFactory>();

                Assert.IsType<MultiEngineSlotGame>(factory.Create(new GameInfo(125), false, new SlotFeatures()));
            });
        }
    }
}
