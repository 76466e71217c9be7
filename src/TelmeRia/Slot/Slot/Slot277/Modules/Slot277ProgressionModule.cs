/*
 * Registers the Autofac services for the progression feature, which mixes shared Slot237 progress
 * types with Slot277 replacements. A single WorkerStateMachineController drives the "Progression"
 * state through Slot277ProgressWorker. The progress pipeline that turns Slot237ProgressData into
 * on-screen steps is built at the end from the concrete step types registered above it. Every
 * registration is InstancePerLifetimeScope, so all consumers in one scope share the same
 * accumulator, data provider, controller and step objects.
 */
using Autofac;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot237.Progress.Workers;
using TelmeRia.Slot.Slot.Slot277.Progress;
using TelmeRia.Slot.Slot.Slot277.Progress.Controllers;
using TelmeRia.Slot.Slot.Slot277.Progress.Workers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.Modules
{
    public class Slot277ProgressionModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // A lambda is used because the controller needs a specific worker and a fixed state
            // name, "Progression", that the container could not pick by type alone. Resolution
            // happens only when the controller is requested, so the worker registered further down
            // is already available then.
            builder.Register(c => new WorkerStateMachineController(c.Resolve<Slot277ProgressWorker>(), c.Resolve<IStageHolder>(), "Progression"))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();

            // TypedParameter.From(0) fills the constructor parameter of type int with 0, matched
            // by type rather than by name. If the constructor gains a second int parameter, both
            // receive this value.
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(0))
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressDataProvider>()
                .As<IProgressDataProvider<Slot237ProgressData>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ProgressController<Slot237ProgressData>>()
                .As<IProgressController>()
                .InstancePerLifetimeScope();

            // The Slot277 processor is exposed under the Slot237 interface, so any shared Slot237
            // code asking for ISlot237FlyProgressProcessor gets the Slot277 version.
            builder.RegisterType<Slot277FlyProgressProcessor>()
                .As<ISlot237FlyProgressProcessor>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ProgressWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressBonusEndedComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressBonusCanceledComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressBonusCompletedComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressRestoreComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ProgressAppearingController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237AccumulatorStateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277AccumulatorActivateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237SoundProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277AccumulatorWinProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FlyProgressFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FlyProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237IconAnimationProgress>()
                .InstancePerLifetimeScope();

            // The five steps are handed to the sequence composite in this fixed order: icon
            // animation, fly, accumulator state, win, activate. That composite and the sound step
            // are then handed to the parallel composite. Changing the argument order changes the
            // order in which the steps are handed over.
            builder.Register(c => new CompositeParallelProgress<Slot237ProgressData>(
                new CompositeSequenceProgress<Slot237ProgressData>(
                    c.Resolve<Slot237IconAnimationProgress>(),
                    c.Resolve<Slot277FlyProgress>(),
                    c.Resolve<Slot237AccumulatorStateProgress>(),
                    c.Resolve<Slot277AccumulatorWinProgress>(),
                    c.Resolve<Slot277AccumulatorActivateProgress>()),
                    c.Resolve<Slot237SoundProgress>()))
                .As<IProgress<Slot237ProgressData>>()
                .InstancePerLifetimeScope();
        }
    }
}
