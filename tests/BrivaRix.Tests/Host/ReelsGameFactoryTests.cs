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
        /// <summary>
        /// SlotsBaseModule's registrations the machine needs, until the module itself is in the app's container.
        /// </summary>
        private static void RegisterSlotsBase(ContainerBuilder builder)
        {
            builder.RegisterType<ReelsGameFactory>().ExternallyOwned();
            builder.RegisterType<GraphicsSlotGame>().ExternallyOwned();
            builder.RegisterType<CurrentSlotIdStorage>().AsSelf().As<ICurrentSlotIdStorage>().SingleInstance();
            builder.RegisterType<SlotBootstrapper>().ExternallyOwned();
            builder.RegisterType<SingleEngineConfigManager>().As<ISlotConfigManager>().SingleInstance();
            builder.RegisterType<MachineOpenPopupManager>().As<IMachineOpenPopupManager>().InstancePerLifetimeScope();
            builder.RegisterType<Slot22Builder>().ExternallyOwned();
            builder.RegisterInstance(new TestGameSession()).As<IGameSession>();
        }

        [Fact]
        public void AWholeMachineIsMadeFromItsBuilderInTheAppsContainerWithItsScenesAndIsTheCurrentSlotUntilDisposed()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            var oldContext = SynchronizationContext.Current;
            using var server = new LoopbackGameServer { Log = _ => { } };
            server.Start();
            Directory.CreateDirectory("game22_common/slot");
            File.WriteAllText("game22_common/slot/gameConfig.json", "{\"anticipationConfig\":{\"anticipationIcons\":[1]}}");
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
                using var scope = bootstrapper.Container.BeginLifetimeScope(RegisterSlotsBase);
                var slotId = scope.Resolve<ICurrentSlotIdStorage>();

                using (var factory = scope.Resolve<ReelsGameFactory>())
                {
                    var game = factory.Create(new GameInfo(22), false, new SlotFeatures());

                    Assert.IsType<GraphicsSlotGame>(game);
                    Assert.Equal(new[] { "slot/scene.object", "slot/sounds.object" }, game.Children.Select(c => c.Id));
                    Assert.Equal(22, slotId.CurrentSlotId);
                }
                Assert.False(slotId.IsInSlot);
            }
            finally
            {
                Directory.Delete("game22_common", true);
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }
    }
}
