using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using AndroidHost;
using Autofac;
using GameServer;
using Slots.Common.BlockingAction;
using Slots.Common.Machines;
using Slots.Common.Screen;
using TelmeRia.Shared;
using Xunit;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.UserInterface.Factory;

namespace BrivaRix.Tests.Zalvetia
{
    [CollectionDefinition(nameof(AppContainerTests), DisableParallelization = true)]
    public class AppInThisProcess
    {
    }

    /// <summary>
    /// The app launched in this process, its home a folder of its own, the way the host launches it, never closed
    /// (closing it ends its process).
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public class AppContainerTests
    {
        /// <summary>
        /// Launches the app with a loopback game server and hands its container to the test.
        /// </summary>
        internal static void InTheApp(Action<IContainer> test)
        {
            InTheApp((container, device) => test(container));
        }

        /// <summary>
        /// The same, with the device that runs the app's frames; the server's log of each request, before its answer,
        /// goes to serverLog.
        /// </summary>
        internal static void InTheApp(Action<IContainer, AndroidDevice> test, Action<string> serverLog = null)
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            var oldContext = SynchronizationContext.Current;
            using var server = new LoopbackGameServer { Log = serverLog ?? (_ => { }) };
            // A random spin draws no scatter (icon 9) or bonus (icon 10), which the tests deal with the cheat panel: a
            // feature drawn now and then, as free spins drawn again in free spins, opens a popup that waits for a tap.
            var weights = server.Games.Data["machine"]["weights"].AsArray();
            weights[8] = 0;
            weights[9] = 0;
            server.Start();
            try
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
                // The blocking action queue is one for the process: an earlier app, never closed, may have left a popup
                // in it that no frame will close, and the actions behind it. The app starts with it empty, as in a
                // process of its own.
                var queue = BlockingActionQueue.Instance;
                typeof(BlockingActionQueue).GetField("_running", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(queue, null);
                ((Queue<BlockingActionCommand>) typeof(BlockingActionQueue).GetField("_waiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queue)).Clear();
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
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        [Fact]
        public void TheAppsContainerGivesTheSlotRequestFacadeAndTheSlotsScreenServices()
        {
            InTheApp(container =>
            {
                Assert.IsType<SlotRequestFacade>(container.Resolve<ISlotRequestFacade>());
                Assert.Same(container.Resolve<ScreenFactory>(), container.Resolve<IScreenFactory>());
                Assert.NotNull(container.Resolve<SlotUiControlFactory>());
                Assert.NotNull(container.Resolve<ScreenManager>());
            });
        }
    }
}
