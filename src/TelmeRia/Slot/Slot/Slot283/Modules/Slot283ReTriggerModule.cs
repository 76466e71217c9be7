/*
 * Registers the free spins retrigger and start services with Autofac, each once per lifetime
 * scope. It pulls in the shared retrigger module, then binds the slot's retrigger controller as
 * the start controller, along with the shared retrigger controller, start data provider, default
 * spin calculator and a condition registrar. It also ties a worker named "FreeSpinsStart" to the
 * "Scatter" state through a WorkerStateMachineController.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot283.Controllers;
using TelmeRia.Slot.Slot.Slot283.Workers;
namespace TelmeRia.Slot.Slot.Slot283.Modules
{
	public class Slot283ReTriggerModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// The included module registers first; for a single resolve Autofac returns the last
			// registration, so services also registered below take precedence.
			builder.RegisterModule<FreeSpinsReTriggerModule>();
			// The slot's retrigger controller is what resolves for IFreeSpinStartController.
			builder.RegisterType<Slot283FreeSpinsReTriggerController>().As<IFreeSpinStartController>().InstancePerLifetimeScope();
			builder.RegisterType<FreeSpinsReTriggerController>().As<IFreeSpinsReTriggerController>().InstancePerLifetimeScope();
			builder.RegisterType<FreeSpinsStartDataProvider>().As<IFreeSpinsStartDataProvider>().InstancePerLifetimeScope();
			builder.RegisterType<DefaultFreeSpinCalculator>().As<IFreeSpinCalculator>().InstancePerLifetimeScope();
			builder.RegisterType<FreeSpinsReTriggerConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
			RegisterWorkers(builder);
			RegisterStmControllers(builder);
		}

		private void RegisterWorkers(ContainerBuilder builder)
		{
			builder.RegisterType<Slot283FreeSpinsStartWorker>().Named<Shared.Slot.WorkersInfra.Workers.IWorker>("FreeSpinsStart").InstancePerLifetimeScope();
		}

		private void RegisterStmControllers(ContainerBuilder builder)
		{
			// Free spins start work runs for the Scatter state; the worker is found by the name
			// registered above.
			builder.RegisterType<Shared.Slot.WorkersInfra.StateMachine.WorkerStateMachineController>().WithParameter(ResolvedParameter.ForNamed<Shared.Slot.WorkersInfra.Workers.IWorker>("FreeSpinsStart")).WithParameter(TypedParameter.From("Scatter"))
				.As<Shared.Slot.SlotCommon.GameStateMachine.State.IStateMachineStateController>()
				.InstancePerLifetimeScope();
		}
	}
}
