/*
 * Registers the expanded-icon feature with Autofac. A worker named "ExpandIcons" is handed to a
 * WorkerStateMachineController together with the string "ExpandIcons", and every collaborator is
 * scoped per lifetime scope, so all consumers in one scope share one instance of each.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot280.Frame;
using TelmeRia.Slot.Slot.Slot288.Config;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Components;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Workers;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    public class Slot288ExpandedIconsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // This name must match the ResolvedParameter.ForNamed lookup at the end of Load, or
            // the state controller cannot get its worker.
            builder.RegisterType<Slot288ExpandedIconWorker>().Named<IWorker>("ExpandIcons").InstancePerLifetimeScope();
            // A lambda reads the ExpandedIcons section of Slot288CustomConfig on first resolution,
            // and one registration exposing both types gives the same instance per scope.
            builder.Register(c => new Slot288ExpandedIconCalculator(c.Resolve<Slot288CustomConfig>().ExpandedIcons)).AsSelf().As<ISlot280PositionedItemCalculator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288ExpandedIconClearHolderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288IconsAppearingController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280PositionedItemController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288ExpandedIconProcessor>().As<ISlot280PositionedItemProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288ExpandedIconFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288ExpandedIconHolder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot288PositionedItemSceneHolder>().WithParameter(TypedParameter.From("tall_wild_holder")).InstancePerLifetimeScope();
            builder.RegisterType<WorkerStateMachineController>().As<IStateMachineStateController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("ExpandIcons")).WithParameter(TypedParameter.From("ExpandIcons")).InstancePerLifetimeScope();
        }
    }
}
