/*
 * Autofac module for stacked icons. It registers the stacked-icon controller, processor and
 * factory, and a super-stack detector sized from Slot282RegularConfig. It also registers a worker
 * chain: the footer locking worker and the stacked icons worker are combined into a composite
 * worker named "StackedIcon". A WorkerStateMachineController exposed as
 * IStateMachineStateController receives that named worker together with the string "StackedIcon".
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Slot.Slot282.StackedIcons;
using TelmeRia.Slot.Slot.Slot282.StackedIcons.Workers;
using TelmeRia.Slot.Slot.Slot276.Footer;

namespace TelmeRia.Slot.Slot.Slot282.Modules
{
    public class Slot282StackedIconsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // No lifetime is set for these three types, so Autofac's default applies and each
            // resolve creates a new instance.
            builder.RegisterType<Slot282StackedIconController>();
            builder.RegisterType<Slot282StackedIconProcessor>();
            builder.RegisterType<Slot282StackedIconFactory>();
            // Minimum stack size and slot size are converted with ToMonosyneSize before use. The
            // config is resolved separately for each of the three arguments.
            builder.Register(c => new ViewReelsSuperStackDetector(
                    c.Resolve<Slot282RegularConfig>().MinimumStackSize.ToMonosyneSize(),
                    c.Resolve<Slot282RegularConfig>().SlotSize.ToMonosyneSize(),
                    c.Resolve<Slot282RegularConfig>().WildIcons))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot276FooterLockingWorker>().InstancePerLifetimeScope();
            builder.RegisterType<Slot282StackedIconsWorker>().InstancePerLifetimeScope();
            // The constructor argument order gives the order of the two workers inside the
            // composite: footer locking first, then stacked icons.
            builder.Register(c => new CompositeSequenceWorker(
                                c.Resolve<Slot276FooterLockingWorker>(),
                                c.Resolve<Slot282StackedIconsWorker>()))
                .Named<IWorker>("StackedIcon")
                .InstancePerLifetimeScope();

            // ResolvedParameter.ForNamed fills the IWorker argument with the registration keyed
            // "StackedIcon" above, and the key must match exactly. TypedParameter supplies the
            // same text as the controller's string argument.
            builder.RegisterType<WorkerStateMachineController>()
                .As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>("StackedIcon"))
                .WithParameter(new TypedParameter(typeof(string), "StackedIcon"))
                .InstancePerLifetimeScope();
        }
    }
}
