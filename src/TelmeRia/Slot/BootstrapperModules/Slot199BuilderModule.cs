/*
 * Configures the Autofac container for machine 199 on top of the multi-engine base module. The
 * shared source is a per-scope Slot199Config, loaded once through ISlotConfigManager. Its ReSpins
 * and Regular sections are registered separately. Several factory lambdas read icon ids from
 * Regular to build the wheel bonus, the landed-icon component and two landing animators. Most
 * other registrations map shared base component types to Slot199 subclasses or to components from
 * other slot namespaces, one instance per lifetime scope except IconPositionsStateProvider.
 * Nothing is resolved here; each lambda runs when a dependent first asks for it in a scope.
 */
using System.Linq;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot199;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot199.WheelOfFortune;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotMarket;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Adds machine-199 services to the registrations made by MultiEngineComponentsBuilderModule.
    /// </summary>
    public class Slot199BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Machine id handed to the config manager to pick which custom config to load.
        /// </summary>
        private int MachineId => 199;

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations come first, so where this method registers the same service
            // again, Autofac uses the later registration as the default and the Slot199 mappings
            // below take precedence.
            base.Load(builder);
            // The params object is built from the scoped config and the respin engine detector,
            // and within a scope the same instance answers both IGraphicsSlotParams and its
            // concrete type.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot199SlotParams(
                    c.Resolve<Slot199Config>(),
                    c.Resolve<ReSpinsActivityEngineDetector>())))
                .As<IGraphicsSlotParams>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // Loaded on the first resolve in each scope and then shared, so requests for
            // Slot199Config, IJackpotConfig and ITransformationConfig all get the same instance
            // and see the same data.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot199Config>(MachineId))
                .AsSelf()
                .As<IJackpotConfig>()
                .As<ITransformationConfig>()
                .InstancePerLifetimeScope();
            // Exposes the ReSpins section so consumers can depend on it directly; it is read from
            // the already scoped config instance, not loaded again.
            builder.Register(c => c.Resolve<Slot199Config>().ReSpins)
                .AsSelf()
                .InstancePerLifetimeScope();
            // Same for the Regular section, which supplies the icon ids used by the factory
            // registrations at the end of this method.
            builder.Register(c => c.Resolve<Slot199Config>().Regular)
                .AsSelf()
                .InstancePerLifetimeScope();
            // Components that ask for the base IconEnumeratorComponent receive the Slot199
            // subclass instead.
            builder.RegisterType<Slot199IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            // DefaultIconModelComponent is satisfied by the Slot155 implementation rather than a
            // Slot199 one.
            builder.RegisterType<Slot155IconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199BackgroundComponentNameConvention>()
                .As<ISlot199BackgroundComponentNameConvention>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                .As<LineRendererComponent>()
                .InstancePerLifetimeScope();
            // Wherever BaseGameLogicComponent is requested, game flow runs through the respin
            // multi-engine state machine.
            builder.RegisterType<RespinMultiEngineGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            // The typed parameter fills any int constructor argument with 0; the other constructor
            // arguments are still resolved from the container.
            builder.RegisterType<Slot199ReelsTouchAreaComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0))
                .As<ReelsTouchAreaComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            // The footer and its event sender both come from the Slot137 implementation, so the
            // pair stays consistent.
            builder.RegisterType<Slot137FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Game199NetApiProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();
            // A consumer resolving IEnumerable<IResponseModifier<SpinResponse>> receives this
            // modifier along with any others registered for that service.
            builder.RegisterType<Slot199ResponseReelsModifier>()
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            // Registered only as its own type, with 0 supplied for its int constructor argument,
            // as for the touch area above.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0))
                .InstancePerLifetimeScope();
            // Within a scope, this detector instance is the same one Slot199SlotParams receives in
            // its factory above.
            builder.RegisterType<ReSpinsActivityEngineDetector>()
                .InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199SoundComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199JackpotComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199SlotSwitcherComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199CustomBackgroundComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ReSpinPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<InfoTooltipComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<StartWheelOnEventComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199DenominationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ReSpinCounterNameConvention>()
                .As<IRespinCounterNameConvention>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ReSpinCounterPanelComponent>()
                .InstancePerLifetimeScope();
            // Registered under its own type only, one instance per scope.
            builder.RegisterType<Slot199ConfigValues>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199WheelOfFortuneComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199IconsTransitionController>()
                .InstancePerLifetimeScope();
            // The only registration here that is not per scope: every resolve creates a new
            // provider, so consumers never share its state.
            builder.RegisterType<IconPositionsStateProvider>()
                .InstancePerDependency();
            builder.RegisterType<Slot199IconsAnimationNameConvention>()
                .As<ISlot199IconsAnimationNameConvention>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199CardsAnimationProvider>()
                .As<ICardsAnimationProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199CardIconAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199OverlayIconsAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199IconsAnimationController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199IconsAnimationProvider>()
                .As<IIconsAnimationProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199StickyIconsStateProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199PositionsProvider>()
                .As<ITransformablePositionsProvider>()
                .InstancePerLifetimeScope();
            // Registering under its own type is the same as AsSelf here.
            builder.RegisterType<Slot199MarketComponent>()
                .As<Slot199MarketComponent>()
                .InstancePerLifetimeScope();
            // One scoped instance answers both its concrete type and ISlotMarketRequestHelper; the
            // data provider below follows the same pattern with IMarketDataProviderComponent.
            builder.RegisterType<Slot199MarketRequestDataProviderComponent>()
                .AsSelf()
                .As<ISlotMarketRequestHelper>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199MarketDataProviderComponent>()
                .AsSelf()
                .As<IMarketDataProviderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ParticleAnimationProvider>()
                .As<IParticleAnimationProvider>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot199MarketPanelAnimationProvider>()
                .As<IMarketPanelAnimationProvider>()
                .InstancePerLifetimeScope();
            // The bonus receives a two-item list with the icon id first: if Regular.WheelIconId is
            // 12 and WheelCardId is 30, it gets [12, 30]. The ids are read from the scoped config
            // when a scope first builds the bonus.
            builder.Register(c =>
                    new Slot199WheelOfFortuneBonus(c.Resolve<IEventAggregator>(),
                        new System.Collections.Generic.List<int>
                        {
                            c.Resolve<Slot199Config>().Regular.WheelIconId,
                            c.Resolve<Slot199Config>().Regular.WheelCardId
                        }))
                .InstancePerLifetimeScope();
            // The icon list is built in this order: immediate-feature icons, sun icons, feature
            // icons, then the scatter id appended last. ToList materialises it once, when the
            // component is created. "anim" and "anticipation" are passed as the repeated and
            // additional animation names.
            builder.Register(c => new LandedIconComponent(c.Resolve<Slot199Config>().Regular.ImmediateFeaturesIcons
                        .Concat(c.Resolve<Slot199Config>().Regular.SunsIcons)
                        .Concat(c.Resolve<Slot199Config>().Regular.FeaturesIcons)
                        .Concat(new System.Collections.Generic.List<int>
                            {
                                c.Resolve<Slot199Config>().Regular.ScatterIconId
                            })
                        .ToList(),
                        repeatedAnimName: "anim",
                        additionalAnimations: new[] {"anticipation"}))
                .InstancePerLifetimeScope();
            // First of two ILandingAnimator registrations. It is limited to the scatter icon on
            // the engines listed by RegularEngineIndex. It is given a five-entry parametric table
            // 0,1,1,1,0 together with decreaseBy 3 and excludeIconFunction false.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                        c.Resolve<Slot199Config>().RegularEngineIndex.GetArray(),
                        excludeIconFunction: false,
                        decreaseBy: 3,
                        parametricTable: new int[]
                        {
                            0,
                            1,
                            1,
                            1,
                            0
                        },
                        iconIds: new[]
                        {
                            c.Resolve<Slot199Config>().Regular.ScatterIconId
                        }
                    ))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Second ILandingAnimator registration. Because it comes later, a single
            // ILandingAnimator resolve returns it, while IEnumerable<ILandingAnimator> yields both
            // in registration order. It uses decreaseBy 1, no parametric table and
            // excludeIconFunction true, with icon ids built from the config's feature icon sets
            // and the scatter id last.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                        c.Resolve<Slot199Config>().RegularEngineIndex.GetArray(),
                        excludeIconFunction: true,
                        decreaseBy: 1,
                        parametricTable: null,
                        iconIds: c.Resolve<Slot199Config>().Regular.ImmediateFeaturesIcons
                            .Concat(c.Resolve<Slot199Config>().Regular.SunsIcons)
                            .Concat(c.Resolve<Slot199Config>().Regular.FeaturesIcons)
                            .Concat(c.Resolve<Slot199Config>().Regular.FeaturesIcons)
                            .Concat(new System.Collections.Generic.List<int>
                            {
                                c.Resolve<Slot199Config>().Regular.ScatterIconId
                            }).ToArray()
                    ))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }
    }
}
