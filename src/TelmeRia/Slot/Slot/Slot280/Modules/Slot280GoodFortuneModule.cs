/*
 * Registers the Slot280 good fortune feature as a state machine state. The controller is
 * registered as its own type, and the worker only under the name GoodFortune. A
 * WorkerStateMachineController, exposed as IStateMachineStateController, receives that named
 * worker and the same name as its string parameter, so one constant keeps both sides in step. All
 * three are shared within a lifetime scope.
 */
namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    using Autofac;
    using Autofac.Core;
    using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
    using TelmeRia.Shared.Slot.WorkersInfra.Workers;
    using GoodFortune;

    public class Slot280GoodFortuneModule : Module
    {
        private class Workers
        {
            public const string GoodFortune = "GoodFortune";
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<Slot280GoodFortuneController>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280GoodFortuneWorker>()
                .Named<IWorker>(Workers.GoodFortune)
                .InstancePerLifetimeScope();

            builder
                .RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.GoodFortune))
                .WithParameter(TypedParameter.From(Workers.GoodFortune))
                .InstancePerLifetimeScope();
        }
    }
}
