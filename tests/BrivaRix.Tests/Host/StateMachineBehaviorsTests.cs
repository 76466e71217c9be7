using System.IO;
using Autofac;
using Slots.Common;
using Slots.Common.Slot;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.Host
{
    [Collection(nameof(AppContainerTests))]
    public class StateMachineBehaviorsTests
    {
        /// <summary>
        /// Their behaviours require the behaviours that make the states they wire (Regular, ExtraWin), so the
        /// generic game state machine that their state machine components take applies them all.
        /// </summary>
        [Fact]
        public void MachinesWhoseBehavioursBuildOnTheRegularAndExtraWinOnesAreMade()
        {
            AppContainerTests.InTheApp(container =>
            {
                void Made(int machineId)
                {
                    var package = $"game{machineId}_common";
                    Directory.CreateDirectory(Path.Combine(package, "slot"));
                    // One engine's config, read whole by the single-engine machines and under gameConfigs by the others.
                    const string engine = "\"anticipationConfig\":{\"anticipationIcons\":[1]}";
                    File.WriteAllText(Path.Combine(package, "slot", "gameConfig.json"), $"{{{engine},\"gameConfigs\":[{{{engine}}}]}}");
                    try
                    {
                        using var factory = container.Resolve<ReelsGameFactory>();

                        Assert.NotNull(factory.Create(new GameInfo(machineId), false, new SlotFeatures()));
                    }
                    finally
                    {
                        Directory.Delete(package, true);
                    }
                }

                Made(260);
                Made(277);
                Made(281);
            });
        }
    }
}
