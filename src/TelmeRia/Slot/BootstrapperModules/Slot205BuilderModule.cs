/*
 * Autofac module that wires slot machine 205 on top of the shared dynamic game state machine
 * registrations. It loads the game's custom config once per lifetime scope and registers
 * game-specific subclasses in place of shared component base types. It also builds the wheel
 * feature from a data provider, a detector, a holder factory and a config object. That config
 * depends on the loaded config objects and on every wheel item registered at the end of Load,
 * which Autofac supplies as an IList in registration order. Every registration is
 * InstancePerLifetimeScope, so all consumers in one scope share each instance.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using Autofac;
    using Slots.Common.API.Model.Machine;
    using ZALVETIA.Common.UI;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Managers;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
    using TelmeRia.Shared.Slot.SlotEventSenders;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.Components.RandomFeature;
    using TelmeRia.Slot.Components.RandomFeature.Holder;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
    using TelmeRia.Slot.Slot.Slot151.Jackpot;
    using TelmeRia.Slot.Slot.Slot205;
    using TelmeRia.Slot.Slot.Slot205.Animations;
    using TelmeRia.Slot.Slot.Slot205.Bugs;
    using TelmeRia.Slot.Slot.Slot205.Footer;
    using TelmeRia.Slot.Slot.Slot205.FreeSpin;
    using TelmeRia.Slot.Slot.Slot205.Jackpot;
    using TelmeRia.Slot.Slot.Slot205.Nudging;
    using TelmeRia.Slot.Slot.Slot205.Nudging.Animation;
    using TelmeRia.Slot.SlotCommon;

    public class Slot205BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can load a different custom config id; with this value the
        /// config is loaded for id 205.
        /// </summary>
        protected virtual int SubGameId => 205;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs the base registrations first; for any service registered both there and here,
            // Autofac resolves the registration made last, so the game-specific ones below take
            // effect.
            base.Load(builder);

            builder.RegisterType<Slot205ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // The config is loaded through ISlotConfigManager the first time it is resolved in a
            // scope and is then reused, so the repeated resolves in the wheel config lambda below
            // all read the same object.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot205Config>(SubGameId)).InstancePerLifetimeScope();
            // Exposes the feature panel section of the loaded config as a service of its own, so
            // components can take it without depending on the whole config.
            builder.Register(c => c.Resolve<Slot205Config>().SlotFeaturePanelConfig).InstancePerLifetimeScope();

            // One registration with two services: within a scope, resolving Slot205BetManager or
            // GameFeatureManager yields the same instance.
            builder.RegisterType<Slot205BetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();

            builder.RegisterType<Slot151TooltipComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205InfoPanelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205NudgingComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205JackpotComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205FreeSpinsUpdatedBalanceComponent>().InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsActivityEngineDetector>().As<IActivityFreeSpinsDetector>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205ScatterSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205WheelFeatureDataComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // TypedParameter.From(5) supplies 5 to every constructor parameter of type int; the
            // same instance is reachable as itself and as ISwitchableFeature.
            builder.RegisterType<Slot205ProgressiveComponent>().AsSelf().As<ISwitchableFeature>().WithParameter(TypedParameter.From(5)).InstancePerLifetimeScope();

            // Gets the same int argument 5 as the progressive component; putting WithParameter
            // before or after As makes no difference to the registration.
            builder.RegisterType<WheelFeatureDataProvider>().WithParameter(TypedParameter.From(5)).As<IWheelFeatureDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205WheelFeatureComponent>().AsSelf().As<IWheelDataSynchronizer>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205WheelFeatureHolderFactory>().As<IRandomFeatureHolderFactory<IMultiWheelFeatureItem>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205JackpotHelper>().As<IBaseJackpotHelper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205WheelFeatureDetector>().As<IRandomFeatureDetector<IMultiWheelFeatureItem>>().InstancePerLifetimeScope();


            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot205RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot205NudgingAnimationController>().As<INudgingAnimationController>().InstancePerLifetimeScope();

            builder.Register(c => new LandedIconComponent(Slot205Constants.ScatterIconIds, "anim", "anticipation")).InstancePerLifetimeScope();

            builder.Register(c => new DefaultIconsDrawOrderComponent(Slot205Constants.ScatterIconIds, Slot205Constants.ScatterIconIds))
                   .InstancePerLifetimeScope();

            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new [] { "reels_spin_0" })).InstancePerLifetimeScope();

            // Exposed only as ILandingAnimator; the constructor receives false and the scatter ids
            // copied into an array.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, Slot205Constants.ScatterIconIds.ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();

            // Built on first resolve in a scope. DisplayedPrizesCount and HolderPoolSize come from
            // the feature panel config, and SingleMoveDuration and BugFallDuration come from the
            // game config. The literals 0 and 5 are passed positionally, and the list holds every
            // IMultiWheelFeatureItem registered below. Only
            // RandomFeatureConfig<IMultiWheelFeatureItem> is declared, so the concrete type cannot
            // be resolved by itself.
            builder.Register(c => new Slot205WheelFeatureConfig(c.Resolve<Slot205FeaturePanelConfig>().DisplayedPrizesCount, 0,
                                                                5, c.Resolve<Slot205Config>().SingleMoveDuration,
                                                                c.Resolve<Slot205Config>().BugFallDuration,
                                                                c.Resolve<Slot205FeaturePanelConfig>().HolderPoolSize,
                                                                c.Resolve<IList<IMultiWheelFeatureItem>>()))
                .As<RandomFeatureConfig<IMultiWheelFeatureItem>>()
                .InstancePerLifetimeScope();

            // Eight items are registered as the same service, and none replaces another, so the
            // IList above holds them in this order: RandomWild with 200, 100, 25, 12 and 7, then
            // FreeGame with 5, 3 and 2. Adding, removing or reordering these lines changes the
            // list the wheel config receives, and resolving a single IMultiWheelFeatureItem
            // returns only the last one.
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.RandomWild, 200))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.RandomWild, 100))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.RandomWild, 25))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.RandomWild, 12))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.RandomWild, 7))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();

            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.FreeGame, 5))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.FreeGame, 3))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
            builder.Register(c => new Slot205MultiWheelFeatureItem(RandomFeatureType.FreeGame, 2))
                   .As<IMultiWheelFeatureItem>().InstancePerLifetimeScope();
        }
    }
}
