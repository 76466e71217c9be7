/*
 * Registers the free spins end flow with Autofac. The end controller and popup controller are
 * externally owned, so the container does not dispose them. A worker named "FreeSpinsEnd" is tied
 * to the "EndOfFreeSpins" state through a WorkerStateMachineController.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Slot.Slot.Slot283.Controllers;
using TelmeRia.Slot.Slot.Slot283.Workers;
namespace TelmeRia.Slot.Slot.Slot283.Modules
{
	public class Slot283FreeSpinsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<Slot283FreeSpinsEndController>().As<IFreeSpinsEndController>().ExternallyOwned();
			builder.RegisterType<Slot283FreeSpinsEndPopupController>().ExternallyOwned();
			RegisterWorkers(builder);
			RegisterStmControllers(builder);
		}

		private void RegisterWorkers(ContainerBuilder builder)
		{
			builder.RegisterType<Slot283FreeSpinsEndWorker>().Named<Shared.Slot.WorkersInfra.Workers.IWorker>("FreeSpinsEnd").InstancePerLifetimeScope();
		}

		private void RegisterStmControllers(ContainerBuilder builder)
		{
			// The named parameter picks this module's worker among the other IWorker
			// registrations, and the string parameter names the state it serves.
			builder.RegisterType<Shared.Slot.WorkersInfra.StateMachine.WorkerStateMachineController>().WithParameter(ResolvedParameter.ForNamed<Shared.Slot.WorkersInfra.Workers.IWorker>("FreeSpinsEnd")).WithParameter(TypedParameter.From("EndOfFreeSpins"))
				.As<Shared.Slot.SlotCommon.GameStateMachine.State.IStateMachineStateController>()
				.InstancePerLifetimeScope();
		}
	}
}
