/*
 * Wires the game state machine for this slot: it pulls in the generic state machine module over
 * SpinResponse, then registers an adapter as the base game logic component and this slot's
 * behaviour, the latter two one per lifetime scope.
 */
namespace TelmeRia.Slot.Slot.Slot292.Modules
{
	using Autofac;

	public class Slot292StateMachineModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterModule<TelmeRia.Shared.BootstrapperModules.GenericGameStateMachineModule<TelmeRia.Core.ReelNetAPI.SpinResponse>>();
			builder
				.RegisterType<TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.NewGameStateMachineAdapterComponent>()
				.As<TelmeRia.Slot.EnvironmentComponents.BaseGameLogicComponent>()
				.InstancePerLifetimeScope();
			builder
				.RegisterType<Slot292StateMachineBehavior<TelmeRia.Core.ReelNetAPI.SpinResponse>>()
				.As<TelmeRia.Core.BaseGame.GenericStateMachine.IStateMachineBehavior>()
				.InstancePerLifetimeScope();
		}
	}
}
