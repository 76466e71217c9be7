/*
 * Registers the Autofac components for machine 219 on top of the multi-engine defaults. It mixes
 * Slot219-specific types with components reused from other machines. Every registration is per
 * lifetime scope, so within one scope all dependents of a service share one instance. Factory
 * lambdas run only when resolved, so registration order matters only where a service is registered
 * more than once: a single resolve gets the last registration, while an array resolve gets all of
 * them. The three ILandingAnimator registrations are gathered that way by the regular-spin and
 * free-spin animation components.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Linq;
    using Autofac;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Slot.Components.InfoTooltip;
    using TelmeRia.Shared.Slot.Config;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.SlotEventSenders;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Common.Denomination;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.ExtraWinsComponents;
    using TelmeRia.PririTix;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.Interfaces;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
    using TelmeRia.Slot.MultiEngine.StateMachine;
    using TelmeRia.Slot.Slot.Slot137;
    using TelmeRia.Slot.Slot.Slot142.RandomWild;
    using TelmeRia.Slot.Slot.Slot170.Animations;
    using TelmeRia.Slot.Slot.Slot170.Respins;
    using TelmeRia.Slot.Slot.Slot178;
    using TelmeRia.Slot.Slot.Slot178.Animation;
    using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
    using TelmeRia.Slot.Slot.Slot178.Denomination;
    using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;
    using TelmeRia.Slot.Slot.Slot178.Jackpot;
    using TelmeRia.Slot.Slot.Slot178.ReSpin;
    using TelmeRia.Slot.Slot.Slot219;
    using TelmeRia.Slot.Slot.Slot219.Animations;
    using TelmeRia.Slot.Slot.Slot219.Denomination;
    using TelmeRia.Slot.Slot.Slot219.IconEnumerator;
    using TelmeRia.Slot.Slot.Slot219.IconModel;
    using TelmeRia.Slot.Slot.Slot219.Landing;
    using TelmeRia.Slot.Slot.Slot219.ReSpin;
    using TelmeRia.Slot.Slot.Slot219.Scatter;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Slots.Common.Utils;
    using TypeExtensions = Slots.Common.Utils.TypeExtensions;

    public class Slot219BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Passed to the config manager so the custom config loaded is the one for machine 219,
        /// read into the Slot137Config type.
        /// </summary>
        private int MachineId => 219;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the registrations below come after the base ones; for any service
            // registered in both, a single resolve returns the later one from here.
            base.Load(builder);

            builder.RegisterType<Slot178StartSlotPopupsComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() => new Slot219SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Loaded once per scope and exposed both as Slot137Config, which the respin counter
            // and free-spin factories below resolve, and as ICustomGameConfig.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot137Config>(MachineId))
                .AsSelf()
                .As<ICustomGameConfig>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot219IconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // The respin helper comes from the registration just below; lambda order does not
            // matter because it is resolved only when this component is built.
            builder.Register(c => new Slot219IconEnumeratorComponent(c.Resolve<IRespinHelper>(), 28))
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            // The same 0 and 5 pair is also passed to the sticky icon, regular animation icon and
            // free-spin animation components below.
            builder.Register(c => new Slot178RespinHelper(0, 5))
                .As<IRespinHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                .As<LineRendererComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot219ReelEngineComponent>()
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot219ReelEngineComponent>()
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // TypedParameter supplies 0 to the constructor parameter of type int; registered only
            // as its own type, so it is resolved by class name and not as ReelEngineComponentBase.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From(0))
                .InstancePerLifetimeScope();

            // Game logic is the multi-engine state machine wrapped around the 178 respin state
            // machine, specialised for SpinResponse results.
            builder.RegisterType<CustomMultiEngineGameStateMachineComponent<Slot178RespinStateMachine<SpinResponse>>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new ScaleComponent(new Vector2D(-61, -13), new Vector2D(1.12f, 1.12f)))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178SoundComponent>()
                .InstancePerLifetimeScope();

            // Cash values come from the 178 value provider, applied to the MightyCash icon ids
            // with the extra array { 0 }.
            builder.Register(c => new Slot219IconsCashComponent(
                    c.Resolve<Slot178IconsValueProvider>(),
                    Slot178Constants.MightyCashIds,
                    new[] { 0 }))
                .InstancePerLifetimeScope();

            // Multiplier icon ids are copied into an array and paired with the 219 value provider
            // and the array { 5 }.
            builder.Register(c => new Slot137IconsCashComponent(
                    c.Resolve<Slot219IconsValueProvider>(), Slot219Constants.MultiplierIconsIds.ToArray(), new[] {5}))
                .InstancePerLifetimeScope();

            // Landing ids become a list and MightyCash ids an array, each copied when the
            // component is created.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(
                    Slot219Constants.LandingIds.ToList(), Slot178Constants.MightyCashIds.ToArray()))
                .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178FreeSpinsBgComponent>()
                .InstancePerLifetimeScope();

            // Its Slot178DenominationPanelComponent argument is, through the panel registration
            // further down, the Slot219DenominationPanelComponent instance of the same scope.
            builder.Register(c => new Slot219ReSpinStickyIconComponent(
                    c.Resolve<IActivityReSpinDetector>(), c.Resolve<Slot178DenominationPanelComponent>(),
                    c.Resolve<Slot178SoundComponent>(), 0, 5, 37))
                .InstancePerLifetimeScope();

            // Exposed both as the 178 base type and as itself; because both services come from one
            // registration, consumers of either share one instance per scope.
            builder.Register(c => new Slot219RegularAnimationIconComponent(
                    c.Resolve<IActivityReSpinDetector>(), c.Resolve<Slot178DenominationPanelComponent>(),
                    c.Resolve<Slot178SoundComponent>(), 0, 5, new[] { 0, 5 }))
                .As<Slot178RegularAnimationIconComponent>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<InfoTooltipComponent>()
                .InstancePerLifetimeScope();

            // TypedParameter fills the constructor parameter whose type matches the scatter
            // mini-game id collection; other parameters are resolved from the container.
            builder.RegisterType<Slot219ScatterFeatureSelectorComponent>()
                .WithParameter(TypedParameter.From(Slot219Constants.SelectScatterMiniGameIds))
                .InstancePerLifetimeScope();

            // The id list is the MightyCash ids followed by the multiplier ids, built once when
            // the panel is created; registering it as the 178 panel type lets 178 components
            // receive this instance.
            builder.Register(c => new Slot219DenominationPanelComponent(
                    c.Resolve<IDenominationHelper>(), c.Resolve<IActivityReSpinDetector>(),
                    Slot219Constants.SelectScatterMiniGameIds,
                    Slot178Constants.MightyCashIds.Concat(Slot219Constants.MultiplierIconsIds).ToList()))
                .AsSelf()
                .As<Slot178DenominationPanelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178ReferenceFliyngAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178StaticReferenceAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178ReferenceFrespinWildReplacerComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<DenominationHelper>()
                .As<IDenominationHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot219NetAPIProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();

            // Landed-icon handling is limited to the landing ids, with "anim" and "anticipation"
            // passed as the animation names.
            builder.Register(c => new LandedIconComponent(Slot219Constants.LandingIds, "anim",
                    new[] {"anticipation"}))
                .InstancePerLifetimeScope();

            // First of three ILandingAnimator registrations; all three reach the animation
            // components through ILandingAnimator[], whereas a plain ILandingAnimator resolve
            // would get only the last.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(
                    TypeExtensions.GetArray(0), false, new []{1}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Depends on the 219 denomination panel and receives null for one constructor
            // argument.
            builder.Register(c => new Slot219LandingAnimationComponent<Slot219LandingAnimator>(5, false, 1,
                    c.Resolve<Slot219DenominationPanelComponent>(), null, new []{ 46 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // new int[1] is an array holding a single 0.
            builder.Register(c => new BaseLandingAnimationComponent(
                    new int[1], false, new []{33}))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            // Receives every ILandingAnimator registered above, in registration order, and shares
            // the helper and denomination panel with the free-spin animation.
            builder.Register(c => new Slot219RegularSpinAnimationComponent(0,
                    c.Resolve<ILandingAnimator[]>(),
                    c.Resolve<Slot219Helper>(),
                    c.Resolve<Slot219DenominationPanelComponent>()))
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot219ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178RespinCounterNameConvention>().InstancePerLifetimeScope();

            builder.RegisterType<Slot170RespinSoundsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot170FrameGlowEffect>()
                .InstancePerLifetimeScope();

            // Its only consumer here is the free-spin animation factory below.
            builder.RegisterType<Slot219FakeAnimReelEngine>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            // The update delay is read from the loaded config when the panel is created, so
            // resolving this panel also triggers the config load if it has not happened in this
            // scope.
            builder.Register(c => new Slot170RespinCounterPanelComponent(
                    c.Resolve<Slot178RespinCounterNameConvention>(),
                    c.Resolve<Slot137Config>().RespinCounterUpdateDelay))
                .InstancePerLifetimeScope();

            // Every dependency is the per-scope instance from the registrations above, so the
            // free-spin animation shares its landing animators, sticky icons, denomination panel
            // and helper with the regular-spin path; 5 and 0 are passed in that order here, unlike
            // the 0, 5 order elsewhere.
            builder.Register(c => new Slot219FreeSpinsAnimationComponent(
                    c.Resolve<Slot219FakeAnimReelEngine>(),
                    c.Resolve<ILandingAnimator[]>(),
                    c.Resolve<Slot137Config>(),
                    c.Resolve<IRespinHelper>(),
                    c.Resolve<Slot170RespinCounterPanelComponent>(),
                    c.Resolve<Slot170RespinSoundsComponent>(),
                    5, 0,
                    c.Resolve<IActivityReSpinDetector>(),
                    c.Resolve<Slot219ReSpinStickyIconComponent>(),
                    c.Resolve<Slot178SoundComponent>(),
                    c.Resolve<Slot170FrameGlowEffect>(),
                    c.Resolve<Slot219DenominationPanelComponent>(),
                    c.Resolve<Slot219Helper>()))
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178BigWinComponent>()
                .As<BigWinComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178MegaWinComponent>()
                .As<MegaWinComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            // Shared by the regular-spin and free-spin animation components within one scope.
            builder.RegisterType<Slot219Helper>().InstancePerLifetimeScope();

            builder.RegisterType<Slot178IconReplaceRule>()
                .As<IIconReplaceRule>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsActivityEngineDetector>()
                .As<IActivityEngineDetector>()
                .InstancePerLifetimeScope();

            // The only IActivityReSpinDetector registration here; it is built with 20 and injected
            // into the sticky icon, animation icon, denomination panel and free-spin components.
            builder.Register(c => new Slot219ReSpinsActivityEngineDetector(20))
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            // Both value providers are built with 37, the same value passed last to the sticky
            // icon component.
            builder.Register(c => new Slot178IconsValueProvider(37))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot219IconsValueProvider(37))
                .InstancePerLifetimeScope();
        }
    }
}
