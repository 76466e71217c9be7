/*
 * Configures the Autofac container for game sub type 179 by first applying the shared multi-engine
 * registrations and then adding or replacing services with game-specific ones. Most registrations
 * are InstancePerLifetimeScope, so each scope gets one shared instance of each component.
 * Slot179Config is loaded once per scope and then feeds several factory lambdas: slot params, good
 * fortune, landing animators, jackpot and icon cash. Many components reuse Slot163 and Slot153
 * implementations, with Slot179 types added where this game's progressive, chest, monster book and
 * random wild features need them.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot153.FreeSpins;
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.Slot.Slot163.Animations;
using TelmeRia.Slot.Slot.Slot163.StateMachine;
using TelmeRia.Slot.Slot.Slot179;
using TelmeRia.Slot.Slot.Slot179.GoodFortune;
using TelmeRia.Slot.Slot.Slot179.MonsterBook;
using TelmeRia.Slot.Slot.Slot179.Progressive;
using TelmeRia.Slot.Slot.Slot179.RandomWild;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot179;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot179BuilderModule : MultiEngineComponentsBuilderModule
    {
        private const int GameSubTypeId = 179;
        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations are added first. For any service also registered below,
            // Autofac resolves the later registration when a single instance is requested, so this
            // module's choice becomes the default.
            base.Load(builder);
            builder.Register(
                c =>
                {
                    // The chest component is resolved once, outside the inner factory. The lambda
                    // passed to Slot179SlotParams returns that captured instance, so every call to
                    // it yields the same scope-bound object.
                    var chestComponent = c.Resolve<Slot179ProgressiveChestComponent>();
                    return PostConstructionFactory.Create(
                        () => new Slot179SlotParams(c.Resolve<Slot179Config>(), () => chestComponent));
                    
                }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            
            // The config is loaded under GameSubTypeId. Because it is scoped, the repeated
            // Resolve<Slot179Config> calls in the lambdas below return one shared instance per
            // scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot179Config>(GameSubTypeId))
                .InstancePerLifetimeScope();
            builder.RegisterType<CustomMultiEngineGameStateMachineComponent<Slot163GameStateMachine<SpinResponse>>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // One scoped registration is exposed as three services plus its own type, so all four
            // resolve to the same object within a scope.
            builder.RegisterType<Slot179RequestHelperComponent>().As<Slot163RequestHelperComponent>()
                .As<ISlotMarketRequestHelper>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot179StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.Register(c=> new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            
            // Widgets
            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot153PopupEventSenderComponent>().As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            //Animations
            builder.RegisterType<Slot163ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot163RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot163FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot163BonusAnimationComponent>().As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot179IconReplaceRule>().As<IIconReplaceRule>().InstancePerLifetimeScope();
            builder.RegisterType<Slot179RandomWildComponent>().InstancePerLifetimeScope();
            
            builder.Register(c => new Slot179GoodFortuneComponent(
                    c.Resolve<Slot179Config>().Progressive.GoodFortuneProbability,
                    c.Resolve<Slot179Config>().Progressive.FullProgressDiamondIcons))
                .InstancePerLifetimeScope();

            builder.Register(c =>
            {
                // Builds the icon list from the config. Icons 1 and 31 come first, followed by
                // denomination icons, then full-progress diamond icons. For example, denomination
                // {40, 41} and diamond {50} give {1, 31, 40, 41, 50}. Duplicates are not removed.
                var concat = c.Resolve<Slot179Config>().Progressive.DenominationIcons
                    .Concat(c.Resolve<Slot179Config>().Progressive.FullProgressDiamondIcons)
                    .ToArray();
                var specialIcons = new[] {1, 31}.ToList();
                specialIcons.AddRange(concat);
                return new LandedIconComponent(specialIcons, "anim", "anticipation");
            }).InstancePerLifetimeScope();
            
            // This is the first of two ILandingAnimator registrations. A single ILandingAnimator
            // dependency receives the later one. A collection dependency receives both, in
            // registration order.
            builder
                .Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    0.GetArray(), false,
                    3, new[] {0, 1, 1, 1, 0}, new[] {1, 31}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder
                .Register(c =>
                {
                    // This uses the same progressive ids as the landed-icon list above, but
                    // without icons 1 and 31.
                    var progressiveIds = c.Resolve<Slot179Config>().Progressive.DenominationIcons
                        .Concat(c.Resolve<Slot179Config>().Progressive.FullProgressDiamondIcons)
                        .ToArray();

                    return new Slot179ProgressiveLandingAnimationComponent(0,
                        playLandingAfterStopPressed: true,
                        progressiveIds);
                })
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // The composite is registered by type, so Autofac selects its constructor and supplies
            // any landing animators it asks for from the registrations above.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Game179NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            // Only icon 1 is passed in the draw-order list.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>
            {
                1
            })).InstancePerLifetimeScope();
            builder
                .Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin"))
                .InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            // The jackpot component receives both the progressive id list and the whole config
            // instance from the scope.
            builder.Register(c => new Slot163JackpotComponent(
                c.Resolve<Slot179Config>().Progressive.JackpotProgressiveIds,
                c.Resolve<Slot179Config>())).InstancePerLifetimeScope();

            builder.RegisterType<Slot179MonsterBookComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot179ProgressiveComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot179ProgressiveChestComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot163JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            // A new Slot179IconsValueProvider is created inside the factory, so each scoped cash
            // component gets its own provider rather than one resolved from the container.
            builder.Register(c =>
                    new Slot179IconsCashComponent(new Slot179IconsValueProvider(),
                        c.Resolve<Slot179Config>().Progressive.DenominationIcons,
                        c.Resolve<Slot179Config>().Progressive.DenominationFakeIcons))
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            // This is the last registration for IDenominationHelper in this module, so it replaces
            // any base registration when a single helper is resolved.
            builder.RegisterType<Slot163DenominationHelper>()
                .As<IDenominationHelper>()
                .InstancePerLifetimeScope();
        }
    }
}
