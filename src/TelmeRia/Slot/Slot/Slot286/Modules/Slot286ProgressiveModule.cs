/*
 * Registers the progress and accumulator services this slot reuses from Slot237, plus its own fly
 * progress, fly progress factory, icon substitution progress and chest config, each with one
 * instance per lifetime scope. The central registration composes the individual progress steps
 * into one IProgress<Slot237ProgressData> tree. Each step is resolved from the same scope, so the
 * tree and any other consumers share those instances. Three accumulators are registered under one
 * service and differ only in the integer level passed to their constructor.
 */
using System;
using Autofac;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot237.Progress.Replace;
using TelmeRia.Slot.Slot.Slot237.Progress.Substitute;
using TelmeRia.Slot.Slot.Slot286.Configs;
using TelmeRia.Slot.Slot.Slot286.Progressive;
using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Slot.Slot.Slot286.Modules
{
    public class Slot286ProgressiveModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Accumulators
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(0)) // Level 0
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();

            // TypedParameter.From matches constructor parameters of type int, which is how each
            // level number reaches the accumulator. Registering the same service again adds to it
            // rather than replacing it: resolving
            // IEnumerable<ISlot237ProgressAccumulatorProgressData> yields all three levels, while
            // resolving a single instance gives the last registration, level 2.
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(1)) // Level 1
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(2)) // Level 2
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressDataProvider>()
                .As<IProgressDataProvider<Slot237ProgressData>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237SubstituteLogic>()
                .As<ISubstituteLogic>()
                .InstancePerLifetimeScope();            
            
            builder.RegisterType<Slot237IconReplaceRule>()
                .As<IIconReplaceRule>()
                .InstancePerLifetimeScope();
            // The generic type is closed over Slot237ProgressData, the same data type used by the
            // data provider and the progress tree registered in this module.
            builder.RegisterType<ProgressController<Slot237ProgressData>>()
                .As<IProgressController>()
                .InstancePerLifetimeScope();
           
            // init Slot237ProgresCompts

            builder.RegisterType<Slot237ProgressBonusEndedComponent>()
                .InstancePerLifetimeScope();

            // These components are registered only as themselves, so consumers must resolve them
            // by their concrete types.
            builder.RegisterType<Slot237ProgressBonusCanceledComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressBonusCompletedComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressRestoreComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237ProgressRunnerComponent>()
                .InstancePerLifetimeScope();

            // init Slot237Progress

            builder.RegisterType<Slot237AccumulatorStateProgress>()                
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237AccumulatorUpdateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237IconRemoveSubstitutedProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237AccumulatorActivateProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237SoundProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237AccumulatorWinProgress>()                
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FlyProgressProcessor>()
                .As<ISlot237FlyProgressProcessor>()
                .InstancePerLifetimeScope();

            // Progressive
            builder.RegisterType<Slot286FlyProgressFactory>()
                .As<ISlot237FlyProgressFactory>()
                .InstancePerLifetimeScope();

            // The Slot286 factory registered just above under ISlot237FlyProgressFactory means any
            // consumer that asks for that interface in this scope receives the Slot286 version.
            builder.RegisterType<Slot286FlyProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237IconAnimationProgress>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot286IconSubstitutionProgress>()
                .InstancePerLifetimeScope();

            // The outer composite receives the nested sequence first, then six more steps:
            // accumulator update, state, win, activation, substituted-icon removal and sound. The
            // nested sequence holds icon animation followed by another composite that pairs the
            // Slot286 fly step with the icon substitution step. Reordering the arguments changes
            // the order in which steps are handed to each composite.
            builder.Register(c => new CompositeParallelProgress<Slot237ProgressData>(
                    new CompositeSequenceProgress<Slot237ProgressData>(
                        c.Resolve<Slot237IconAnimationProgress>(),
                        new CompositeParallelProgress<Slot237ProgressData>(
                            c.Resolve<Slot286FlyProgress>(),
                            c.Resolve<Slot286IconSubstitutionProgress>()
                        )
                    ),
                    // Accumulator Update.
                    c.Resolve<Slot237AccumulatorUpdateProgress>(),
                    // Accumulator Level Up.
                    c.Resolve<Slot237AccumulatorStateProgress>(),
                    // Accumulator Win.
                    c.Resolve<Slot237AccumulatorWinProgress>(),
                    // Accumulator Level Activation.
                    c.Resolve<Slot237AccumulatorActivateProgress>(),
                    // Remove Substituted Icons.
                    c.Resolve<Slot237IconRemoveSubstitutedProgress>(),
                    // Progressive Sound
                    c.Resolve<Slot237SoundProgress>()
                ))
                .As<TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>>()
                .InstancePerLifetimeScope();

            // The lambda reads Chest from the resolved Slot286Config and, with per-scope lifetime,
            // runs once per scope. AsSelf lets the chest config also be resolved by its own type.
            builder.Register(c => c.Resolve<Slot286Config>().Chest)
                .As<ISlot237ChestConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }
}
