using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The game state machine made of behaviours: one response holder per slot scope, shared by
    /// the machine and every behaviour, the core behaviour that makes the regular spin states, and
    /// the machine. A machine's module adds its own behaviours As IStateMachineBehavior and its
    /// ISpinRequestor.
    /// </summary>
    public class GenericGameStateMachineModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ResponseHolder<TResponse>>().InstancePerLifetimeScope();
            builder.RegisterType<CoreGameStateMachineBehavior<TResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<GenericGameStateMachine<TResponse>>().AsSelf().As<Core.BaseGame.GenericStateMachine.IGameStateMachine<TResponse>>().As<Core.BaseGame.GenericStateMachine.IGameStateMachine>()
                .InstancePerLifetimeScope();
        }
    }
}
