/*
 * Configures the Autofac container for the Slot237 game. It first runs the inherited multi-engine
 * registrations, then adds popups, configuration, reel engines, animations and progress logic on
 * top of them. Most of these registrations read values from one Slot237Config, which is resolved
 * once per lifetime scope and shared. The progress steps are registered one by one and then wired
 * into a single composite tree that is exposed as IProgress<Slot237ProgressData>.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot237;
using TelmeRia.Slot.Slot.Slot237.Animations;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.Slot.Slot237.KeyIndicator;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Component;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot237.Progress.Replace;
using TelmeRia.Slot.Slot.Slot237.Progress.Substitute;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot237BuilderModule: MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Must run before the registrations below: when Autofac resolves a single service, the
            // last registration wins, so the game-specific components here replace the base
            // module's defaults for the same service.
            base.Load(builder);

            //Popups
            builder.RegisterModule<ExtraWinPopupModule>();
            builder.RegisterModule<FreeSpinsStartPopupModule>();
            builder.RegisterModule<FreeSpinsEndPopupModule>();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            builder.RegisterModule<TelmeRia.Shared.Popups.Paytable.PaytableModule>();
            
            //Configs
            builder.RegisterType<Shared.OutOfcoins.OutOfCoinsComponent>()
                .InstancePerLifetimeScope();

            // The Slot237SlotParams constructor is wrapped in a lambda and handed to
            // PostConstructionFactory.Create, so construction happens inside that factory rather
            // than directly in the container.
            builder.Register(
                    c => PostConstructionFactory.Create(
                        () => new Slot237SlotParams(c.Resolve<Slot237Config>())
                    )
                )
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Slot237Config is built by the config manager with the argument 237 and cached per
            // lifetime scope. Every later c.Resolve<Slot237Config>() in the same scope therefore
            // gets this same instance, including the repeated resolves inside one lambda.
            builder.Register(c => c
                    .Resolve<Shared.ISlotConfigManager>()
                    .LoadCustomConfig<Slot237Config>(237))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            //multi-engine-----
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();
            // The constructor argument is fixed here as true rather than resolved. The component
            // is exposed only as ReelEngineComponentBase, while
            // MultiEngineDefaultReelEngineComponent above is registered under its own type.
            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<Shared.Slot.EnvironmentComponents.ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            // The two sound names are passed to the constructor as literal strings. Renaming those
            // assets requires changing them here.
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .InstancePerLifetimeScope();

            //Actions
            builder.RegisterType<Slot125RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot125ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot125BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Components.SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            
            // WithParameter matches the constructor parameter by the name isClearScreen. If that
            // parameter is renamed, the value is no longer supplied by this line.
            builder.RegisterType<Slot237StartBonusComponent>()
                .WithParameter("isClearScreen", true)
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();
            
            // ExternallyOwned keeps Autofac from disposing this controller when the scope ends, so
            // whoever resolves it is responsible for its lifetime.
            builder.RegisterType<Shared.Popups.Paytable.DynamicPaytablePopupController<Slot237DynamicPaytablePopup>>()
                .As<Shared.Popups.Paytable.PaytablePopupController>()
                .ExternallyOwned();

            // The probability and minimal win multiplier are copied from the config when the
            // component is first resolved in a scope. Later changes to the config object are not
            // seen by this instance.
            builder.Register(c => new Slot237GoodFortuneComponent(
                    c.Resolve<Slot237Config>().Slot.GoodFortuneProbability,
                    c.Resolve<Slot237Config>().Slot.GoodFortuneMinimalWinMultiplier
                    )
                )
                .InstancePerLifetimeScope();
            
            builder.Register(c => new Slot237JackpotComponent(c.Resolve<Slot237Config>().Slot.JackpotProgressiveIds, c.Resolve<Slot237Config>()))
                .InstancePerLifetimeScope();
            
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(c.Resolve<Slot237Config>().Slot.ScatterIconId))
                .InstancePerLifetimeScope();
            

            //Progress
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(0))
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(1))
                .As<ISlot237ProgressAccumulatorProgressData>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressAccumulator>()
                .WithParameter(TypedParameter.From(2))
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

            builder.RegisterType<ProgressController<Slot237ProgressData>>()
                .As<IProgressController>()
                .InstancePerLifetimeScope();
            
            // The progress components and individual steps are registered under their concrete
            // types. The composite below resolves them by those types, so in one scope it shares
            // the same step instances as any other consumer.
            builder.RegisterType<Slot237ProgressBonusEndedComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237ProgressBonusCanceledComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237ProgressBonusCompletedComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237ProgressRestoreComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237ProgressRunnerComponent>()
                .InstancePerLifetimeScope();
            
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

            builder.RegisterType<Slot237FlyProgressProcessor>().As<ISlot237FlyProgressProcessor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot237FlyProgressFactory>().As<ISlot237FlyProgressFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237FlyProgress>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot237IconAnimationProgress>()
                .InstancePerLifetimeScope();
                
            builder.RegisterType<Slot237IconSubstitutionProgress>()
                .InstancePerLifetimeScope();
                
            // The outer parallel composite receives two children: the sequence and the sound step.
            // The sequence is given its steps in this order: icon animation, fly, a nested
            // parallel of icon substitution and accumulator update, accumulator state, accumulator
            // win, accumulator activation, and removal of substituted icons. Reordering the
            // constructor arguments reorders the steps.
            builder.Register(c => new CompositeParallelProgress<Slot237ProgressData>(
                    new CompositeSequenceProgress<Slot237ProgressData>(
                        c.Resolve<Slot237IconAnimationProgress>(),
                        c.Resolve<Slot237FlyProgress>(),
                        new CompositeParallelProgress<Slot237ProgressData>(
                            c.Resolve<Slot237IconSubstitutionProgress>(),
                            c.Resolve<Slot237AccumulatorUpdateProgress>()
                        ),
                        c.Resolve<Slot237AccumulatorStateProgress>(),
                        c.Resolve<Slot237AccumulatorWinProgress>(),
                        c.Resolve<Slot237AccumulatorActivateProgress>(),
                        c.Resolve<Slot237IconRemoveSubstitutedProgress>()
                    ),
                    c.Resolve<Slot237SoundProgress>())
                )
                .As<IProgress<Slot237ProgressData>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot237KeyProgressionIndicatorComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // The KeyIndicator and Chest sections of the shared config are exposed under their own
            // interfaces. Consumers then depend only on that section, and the value comes from the
            // scope's single config instance.
            builder.Register(c => c.Resolve<Slot237Config>().KeyIndicator)
                .As<ISlot237KeyIndicatorConfig>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<Slot237Config>().Chest)
                .As<ISlot237ChestConfig>()
                .InstancePerLifetimeScope();
            
            // landing animation
            builder.Register(c =>
                    new LandedIconComponent(
                        c.Resolve<Slot237Config>().Slot.ScatterIconId, 
                        "anim", 
                        "anticipation"))
                .InstancePerLifetimeScope();
            // Every argument except the icon ids is a literal: false, 3, and a five-element array
            // of ones. ToArray copies the scatter id collection into a new array, because this
            // constructor takes an array, whereas the earlier consumers receive the collection
            // itself.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(
                        false,
                        3,
                        new[] { 1, 1, 1, 1, 1 },
                        c.Resolve<Slot237Config>().Slot.ScatterIconId.ToArray()
                    )
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }
    }
}
