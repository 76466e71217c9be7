/*
 * Builds reel machines inside the launched app's container to check that their state machine
 * behaviours resolve. It also checks one Slot282 transition condition directly on a hand-built
 * GenericGameStateMachine. Each machine gets a temporary game{id}_common package with a
 * gameConfig.json, which is removed after its factory has made the game. The transition test
 * pushes two spin responses into a ResponseHolder and then asks the BigWin-to-BeginFreeSpins
 * transition whether it fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autofac;
using Slots.Common;
using Slots.Common.Slot;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot282.StateMachine;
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
                    // Doubled braces in the interpolated string are literal, so the file reads
                    // {"anticipationConfig":{"anticipationIcons":[1]},"gameConfigs":[{"anticipationConfig":{"anticipationIcons":[1]}}]}.
                    File.WriteAllText(Path.Combine(package, "slot", "gameConfig.json"), $"{{{engine},\"gameConfigs\":[{{{engine}}}]}}");
                    try
                    {
                        using var factory = container.Resolve<ReelsGameFactory>();

                        Assert.NotNull(factory.Create(new GameInfo(machineId), false, new SlotFeatures()));
                    }
                    finally
                    {
                        // The package is removed even when Create throws, so the next machine and
                        // later tests in the collection find no stale package.
                        Directory.Delete(package, true);
                    }
                }

                Made(260);
                Made(277);
                Made(281);
            });
        }

        /// <summary>Slot 282: after a big win the free spins begin on the spin that starts them, not again within them.</summary>
        [Fact]
        public void Slot282BigWinGoesToTheFreeSpinsBeginningOnlyOnTheSpinThatStartsThem()
        {
            var holder = new ResponseHolder<SpinResponse>();
            // The registrar type is looked up by name in the assembly of
            // Slot282SlotStateMachineBehavior and built through reflection. The array of four
            // nulls passes null for each argument of a four-parameter constructor.
            var registrar = (IConditionRegistrar) Activator.CreateInstance(typeof(Slot282SlotStateMachineBehavior<>).Assembly
                .GetType("TelmeRia.Slot.Slot.Slot282.Slot282ConditionRegistrar"), new object[4]);
            var conditions = new ConditionProvider(new Lazy<IEnumerable<IConditionRegistrar>>(() => new[] { registrar }));
            // Only the core, ExtraWin and Slot282 behaviours are applied, with null as the core
            // behaviour's first argument.
            var machine = new GenericGameStateMachine<SpinResponse>(new SlotsGame().FramePulse, holder, new IStateMachineBehavior[]
            {
                new CoreGameStateMachineBehavior<SpinResponse>(null, holder), new ExtraWinStateMachineBehavior<SpinResponse>(holder),
                new Slot282SlotStateMachineBehavior<SpinResponse>(holder, conditions)
            });
            var toBegin = machine.GetTransition<ConditionalResponseTransition<SpinResponse>>("BigWin", "BeginFreeSpins");
            // Pushes a previous and a current response with the given free spin counts, then tests
            // the transition on holder.CurrentResponse. A count going from 0 to 10 starts free
            // spins, while 5 to 4 is a spin inside them.
            bool Begins(int before, int now)
            {
                holder.PushResponse(new SpinResponse { FreeSpins = new FreeSpin { Count = before } });
                holder.PushResponse(new SpinResponse { FreeSpins = new FreeSpin { Count = now } });
                return toBegin.EventTest(new ResponseEvent<SpinResponse>(holder.CurrentResponse));
            }

            Assert.True(Begins(0, 10));
            Assert.False(Begins(5, 4));
        }
    }
}
