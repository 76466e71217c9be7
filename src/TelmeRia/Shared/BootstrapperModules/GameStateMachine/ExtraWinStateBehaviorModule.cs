using Autofac;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.BootstrapperModules.GameStateMachine
{
    /// <summary>
    /// Adds the extra-win states to the generic game state machine. The transitions into them
    /// (ExtraWinStateTransitionBehavior or a machine's own) are registered by the machine.
    /// </summary>
    public class ExtraWinStateBehaviorModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExtraWinStateMachineBehavior<TResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
        }
    }
}
