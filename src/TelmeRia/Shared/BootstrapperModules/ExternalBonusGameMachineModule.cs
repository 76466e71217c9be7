using Autofac;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ExternalBonusGame;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The machines whose server response itself carries the external bonus game feature: the game
    /// state machine goes to Bonus on it (ExternalBonusGameStateMachineBehavior), where the bonus is
    /// played as the adapter module plays it.
    /// </summary>
    public class ExternalBonusGameMachineModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<ExternalBonusGameToCommonBonusAdapterModule<TResponse>>();
            builder.RegisterType<ExternalBonusGameStateMachineBehavior<TResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
        }
    }
}
