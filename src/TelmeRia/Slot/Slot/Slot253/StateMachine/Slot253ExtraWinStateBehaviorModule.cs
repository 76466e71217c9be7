/*
 * Registers the Slot253 extra-win state machine behaviours and the big-win and mega-win components
 * with Autofac, with one shared instance of each per lifetime scope.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;

namespace TelmeRia.Slot.Slot.Slot253.StateMachine
{
    public class Slot253ExtraWinStateBehaviorModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            // All three behaviours are registered as IStateMachineBehavior, so resolving every
            // IStateMachineBehavior implementation yields each of them alongside any others.
            builder.RegisterType<Slot253ExtraWinStateMachineBehavior<TResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253ReSpinExtraWinStateMachineBehavior<TResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // These components are registered only as their own concrete types, so they must be
            // resolved by that type.
            builder.RegisterType<BigWinStmComponent<TResponse>>().InstancePerLifetimeScope();
            builder.RegisterType<MegaWinStmComponent<TResponse>>().InstancePerLifetimeScope();
        }
    }
}
