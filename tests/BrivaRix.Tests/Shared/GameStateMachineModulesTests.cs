/*
 * Builds generic game state machines the way a machine's bootstrapper would: the core behaviour
 * and one module's behaviours are registered in an Autofac container, and the machine is resolved
 * from it. Two modules are checked. The external bonus module must route a spin to Bonus only when
 * a response carries its trigger type. The walking icons module must hold a stopped spin in
 * MoveWalkingIcons until the icon move task completes. Each test owns and disposes the container
 * it gets back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BrivaRix.Tests.Popups;
using Monosyne;
using Monosyne.Fsm;
using Slots.Common;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Conditions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WalkingIcons;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class GameStateMachineModulesTests
    {
        private class Requests : ISpinRequestor<SpinResponse>
        {
            public readonly Queue<SpinResponse> Responses = new Queue<SpinResponse>();

            public Task<SpinResponse> DoRequest() => Task.FromResult(Responses.Dequeue());
        }

        /// <summary>The machine's walking icons: each move lasts until the test ends it.</summary>
        private class WalkingIcons : IWalkingIconsController
        {
            /// <summary>
            /// Counts move calls. Every move returns the same Move task, so once the test completes
            /// it, any later move finishes at once.
            /// </summary>
            public int Moves;
            public TaskCompletionSource<bool> Move = new TaskCompletionSource<bool>();

            public Task CreateIconsAsync(CancellationToken token) => Task.CompletedTask;

            public Task MoveIconsAsync(CancellationToken token)
            {
                Moves++;
                return Move.Task;
            }

            public void RemoveIcons()
            {
            }
        }

        /// <summary>
        /// Each feature string becomes a FeatureMessage with that TriggerType. No features gives an
        /// empty list, not null.
        /// </summary>
        private static SpinResponse Response(int freeSpins = 0, params string[] features) => new SpinResponse
        {
            FreeSpins = new FreeSpin { Count = freeSpins },
            Features = Array.ConvertAll(features, f => new FeatureMessage { TriggerType = f }).ToList()
        };

        /// <summary>The core behaviour and the module's, in a scope as a machine's bootstrapper makes it.</summary>
        private static (IContainer, GenericGameStateMachine<SpinResponse>) Machine(Module module, Requests requests, IFramePulse pulse,
            Action<ContainerBuilder> register = null, Action<IContainer> before = null)
        {
            // register runs before Build so tests can add services. before runs after Build but
            // before the machine is created, so anything it sets up is already in place when the
            // behaviours are resolved below.
            var builder = new ContainerBuilder();
            // One holder instance is shared by the resolved behaviours and the machine.
            builder.RegisterInstance(new ResponseHolder<SpinResponse>());
            builder.RegisterInstance(requests).As<ISpinRequestor<SpinResponse>>();
            builder.RegisterType<CoreGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>();
            builder.RegisterModule(module);
            register?.Invoke(builder);
            var container = builder.Build();
            before?.Invoke(container);
            return (container, new GenericGameStateMachine<SpinResponse>(pulse, container.Resolve<ResponseHolder<SpinResponse>>(),
                container.Resolve<IEnumerable<IStateMachineBehavior>>()));
        }

        [Fact]
        public void AStopGoesToTheBonusOnlyOnAResponseCarryingTheExternalBonusGame()
        {
            var requests = new Requests();
            // The first spin carries an unrelated feature and must stay on the regular path. The
            // second carries the external bonus trigger type.
            requests.Responses.Enqueue(Response(features: "JACKPOT"));
            requests.Responses.Enqueue(Response(features: IsExternalBonus<SpinResponse>.TriggerType));
            var (container, machine) = Machine(new ExternalBonusGameMachineModule<SpinResponse>(), requests, new SlotsGame().FramePulse);
            using var _ = container;
            var entered = new List<string>();
            foreach (var state in new[] { "RegularSpin", "Bonus" })
            {
                // Each state's Entered handler appends its name, so the list records the order in
                // which states were entered.
                machine.GetState<BaseState>(state).Entered += () => entered.Add(state);
            }
            machine.DoStart(Response());

            machine.DoSpin();
            Assert.Equal(new[] { "RegularSpin" }, entered);

            machine.DoSpin();
            // The second spin adds only Bonus to the list.
            Assert.Equal(new[] { "RegularSpin", "Bonus" }, entered);
        }

        [Fact]
        public async Task WhileTheMachineHasWalkingIconsAStoppedSpinWaitsForThemToMoveBeforeGoingOn()
        {
            // The condition lambda reads this variable on every evaluation, so setting it to false
            // later turns walking icons off for the remaining spins.
            var walking = true;
            var icons = new WalkingIcons();
            var stage = new PopupStage();
            var requests = new Requests();
            requests.Responses.Enqueue(Response(1));
            requests.Responses.Enqueue(Response(0));
            var (container, machine) = Machine(new WalkingIconsModule<SpinResponse>(), requests, stage.Game.FramePulse,
                b =>
                {
                    // ConditionProvider is a single instance, so the condition registered in the
                    // before callback is the one the module's behaviours see.
                    b.RegisterType<ConditionProvider>().As<IConditionProvider>().SingleInstance();
                    b.RegisterInstance(icons).As<IWalkingIconsController>();
                    b.RegisterInstance(stage).As<IStageHolder>();
                },
                c => c.Resolve<IConditionProvider>().RegisterCondition(WalkingIconsConstants.IsWalkingIcons,
                    new ResponseFuncCondition<SpinResponse>((current, previous) => walking)));
            using var _ = container;
            // Every state controller the module registers is attached to this machine before it
            // starts.
            foreach (var controller in container.Resolve<IEnumerable<IStateMachineStateController>>())
            {
                controller.SetStateEnterAction(machine);
            }
            // Starting with 2 free spins, the scripted responses leave 1 and then 0.
            machine.DoStart(Response(2));

            // The machine must still be in MoveWalkingIcons after the move starts, because the
            // Move task has not completed.
            machine.Resume();
            await stage.RunUntil(() => icons.Moves > 0);
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.MoveWalkingIcons));

            // Walking is switched off before the move is released, so the final free spin does not
            // move the icons again, and Moves stays at 1.
            walking = false;
            icons.Move.SetResult(true);
            await stage.RunUntil(() => machine.ActiveStateIs("EndOfFreeSpins"));

            Assert.True(machine.ActiveStateIs("EndOfFreeSpins"));
            Assert.Equal(1, icons.Moves);
        }
    }
}
