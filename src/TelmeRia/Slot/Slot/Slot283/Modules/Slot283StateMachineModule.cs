/*
 * Sets up the generic game state machine for SpinResponse and plugs it into the environment
 * through an adapter registered as the base game logic component. It also adds this slot's state
 * machine behavior, one instance each per lifetime scope.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
namespace TelmeRia.Slot.Slot.Slot283.Modules
{
	public class Slot283StateMachineModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterModule(new GenericGameStateMachineModule<SpinResponse>());
			builder.RegisterType<NewGameStateMachineAdapterComponent>().As<EnvironmentComponents.BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot283StateMachineBehavior<SpinResponse>>().As<Core.BaseGame.GenericStateMachine.IStateMachineBehavior>().InstancePerLifetimeScope();
		}
	}
}
