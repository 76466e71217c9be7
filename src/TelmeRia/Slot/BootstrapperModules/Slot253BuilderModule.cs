/*
 * Configures the Autofac container for machine 253 on top of the inherited multi-engine setup. It
 * adds state-machine modules, then loads one machine-specific config for the machine id and shares
 * it under several config interfaces. It then registers the respin, jackpot, sticky-icon,
 * cash-icon, footer and reel components, each once per lifetime scope and mapped to the interfaces
 * or base types other components resolve. Landing animators and transition controllers are
 * registered last by two helper methods. Where a service gets more than one registration, a single
 * resolve returns the last one and a collection resolve returns them all.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using System.Linq;
    using Autofac;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.BaseGame.GenericStateMachine;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Minigame.Components;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Managers;
    using TelmeRia.Shared.Popups.MegaWin;
    using TelmeRia.Shared.Slot;
    using TelmeRia.Shared.Slot.Components;
    using TelmeRia.Shared.Slot.Components.InfoTooltip;
    using TelmeRia.Shared.Slot.Components.Jackpot;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Shared.Slot.MultiEngine.Actions;
    using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Shared.Slot.RespinsSlot;
    using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
    using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
    using TelmeRia.Slot.Actions;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.ExtraWinsComponents;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
    using TelmeRia.Slot.RespinsSlot.Transitions;
    using TelmeRia.Slot.Slot.Slot189.Animations;
    using TelmeRia.Slot.Slot.Slot218.Animations;
    using TelmeRia.Slot.Slot.Slot242.CashIcons;
    using TelmeRia.Slot.Slot.Slot253;
    using TelmeRia.Slot.Slot.Slot253.Footer;
    using TelmeRia.Slot.Slot.Slot253.FreeSpins;
    using TelmeRia.Slot.Slot.Slot253.Icons;
    using TelmeRia.Slot.Slot.Slot253.Jackpot;
    using TelmeRia.Slot.Slot.Slot253.Respin;
    using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
    using TelmeRia.Slot.Slot.Slot253.StateMachine;
    using TelmeRia.Slot.Slot.Slot253.Transitions;
    using TelmeRia.Slot.Slot.Slot253.Animations;
    using TelmeRia.Slot.Slot.Slot253.Sticky;
    using TelmeRia.Slot.Slot.Slot214.Animations;
    using TelmeRia.Slot.Slot.Slot200;
    using Slots.Common.StagesBase;
    using Slots.Common.Widgets;
    using TelmeRia.Slot.Slot.Slot245;
    using TelmeRia.Slot.Slot.Slot218;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.MultiEngine.SlotSwitch;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.Slot.Slot137;

    /// <summary>
    /// Defines the <see cref="Slot253BuilderModule" />
    /// </summary>
    public class Slot253BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Gets the MachineId
        /// </summary>
        protected virtual int MachineId => 253;

        /// <summary>
        /// The Load
        /// </summary>
        /// <param name="builder">The builder<see cref="ContainerBuilder"/></param>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs the inherited registrations first, so any service registered again below
            // replaces the inherited one for single resolves, while collection resolves still
            // include both.
            base.Load(builder);

            #region Respins

            // Registering these modules makes Autofac run their own Load methods when the
            // container is built, adding their registrations to this builder.
            builder.RegisterModule<ExtraWinPopupModule>();
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<Slot253ExtraWinStateBehaviorModule<SpinResponse>>();

            // This and the next behavior are both registered as IStateMachineBehavior, so they sit
            // side by side in the collection of behaviors rather than one replacing the other.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinFreeSpinEndOverlapBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // The lambda runs when the config is first resolved in a scope, not now, and uses the
            // virtual MachineId, so a subclass overriding it loads a different config. The one
            // loaded instance serves the concrete type and both config interfaces.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
                    .LoadCustomConfig<Slot253Config>(MachineId))
                .AsSelf()
                .As<ILandingIconsConfig>()
                .As<ICashIconConfig>()
                .InstancePerLifetimeScope();

            // OnActivated calls PostConstruction after Autofac has built and injected the
            // instance, so it runs once for each scope's instance, before any consumer receives
            // it.
            builder.RegisterType<Slot253SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => h.Instance.PostConstruction());

            builder.RegisterType<Slot253EventSender>().InstancePerLifetimeScope();

            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot253WinUpdater>().As<ISlot253WinUpdater>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253SlotSwitcherComponent>()
                .AsSelf()
                .As<ISlotSwitcher>()
                .InstancePerLifetimeScope();

            // The footer instance is shared by both services: within one scope, code asking for
            // FooterComponent and code asking for ITotalWinController get the same object.
            builder.RegisterType<Slot253FooterComponent>()
                .As<FooterComponent>()
                .As<ITotalWinController>()
                .InstancePerLifetimeScope();

            // The value is matched by name to the constructor parameter called buttonId, so
            // renaming that parameter stops the string from being supplied.
            builder.RegisterType<InfoTooltipComponent>()
                .WithParameter("buttonId", "info_button")
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot218RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .As<ISlotActionProvider>()
                .InstancePerLifetimeScope();

            // The animator list is resolved when this component is activated, so it includes the
            // two ILandingAnimator registrations made later in BuildLandingAnimation as well as
            // any inherited ones. The engine index comes from the shared Slot253Config instance.
            builder.Register(c => new Slot189ScatterAnimationComponent(
                    c.Resolve<IList<ILandingAnimator>>(),
                    c.Resolve<Slot253Config>().RegularEngineIndex))
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253MultiEngineIconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            // Replaces the default icon model for anyone resolving DefaultIconModelComponent in
            // this container.
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // Registered only as its own concrete type, so it is reachable just by consumers that
            // ask for Slot218MultiEngineDefaultReelEngineComponent directly.
            builder.Register(c => new Slot218MultiEngineDefaultReelEngineComponent())
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            // The spin requestor built below resolves IMultiplierDataProvider, so it receives this
            // provider.
            builder.RegisterType<NullMultiplierDataProvider>()
                .As<IMultiplierDataProvider>().InstancePerLifetimeScope();

            // Built by a lambda so that MachineId can be passed as the last argument. Each other
            // argument comes from the container, so each of those services must be registered,
            // here or inherited, or resolving ISpinRequestor fails when it is first requested.
            builder.Register(c => new MultiEngineSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    MachineId))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253RespinPanelComponent>()
                .InstancePerLifetimeScope();

            // Any component asking for ExperienceComponent in this container receives the respin
            // variant.
            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253RespinController>()
                .As<ISlot253RespinController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot253RespinPanelController>()
                .As<IRespinPanelController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();

            // This and the Slot245 state-machine component further down are both registered as
            // BaseGameLogicComponent. A collection resolve returns both, and a single resolve
            // returns the later one.
            builder.RegisterType<RespinMultiEngineGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // One instance per scope answers both detector interfaces, so any state it holds is
            // seen through either interface.
            builder.RegisterType<ReSpinsActivityEngineDetector>()
                .As<IActivityEngineDetector>()
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            // The same instance serves as a line animator and as the free-spin animation
            // component.
            builder.RegisterType<Slot253RespinFreeSpinAnimationComponent>()
                .As<ILineAnimator>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253JackpotWinAnimationProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253GemController>()
                .As<IGemController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253FrameController>()
                .As<IFrameController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253LastJackpotWonProvider>()
                .As<ILastJackpotWonProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253JackpotAnimationManager>()
                .As<IJackpotAnimationManager>()
                .InstancePerLifetimeScope();

            // One jackpot data provider per scope backs the concrete type and both jackpot
            // interfaces, so all of them read the same data.
            builder.RegisterType<Slot253JackpotDataProvider>()
                .AsSelf()
                .As<IJackpotDataProvider>()
                .As<IReadyJackpotProvider>()
                .InstancePerLifetimeScope();

            // The generic panel is closed over the 253 panel item type, and only that closed
            // interface is registered for it.
            builder.RegisterType<JackpotPanel<Slot253JackpotPanelItem>>()
                .As<IJackpotPanel<Slot253JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253RespinLightsController>()
                .As<IRespinLightsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot242IconsValueProvider>()
                .As<ICashIconsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253CashIconsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CatsController>()
                .As<ICatsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReelCoverController>()
                .As<IReelCoverController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253FreeSpinsPanelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253StickyIconsUiControl>()
                .As<IStickyUiControl>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253StickyIconsController>()
                .As<IStickyIconsController>()
                .InstancePerLifetimeScope();
            // AsSelf plus the interface make the concrete class and ICoinsValuesProvider resolve
            // to the same instance in a scope. The background switcher below is set up the same
            // way.
            builder.RegisterType<Slot253CoinsValuesProvider>()
                .As<ICoinsValuesProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253BackgroundSwitcher>()
                .As<IBackgroundSwitcher>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot253StickyIconsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>()
                .InstancePerLifetimeScope();
            #endregion

            // Sits outside the respins region but follows the same per-scope pattern, replacing
            // SlotCenteringComponent with the layout variant.
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // Landing animators are registered before transitions. The two sets share no service
            // type, so their order does not change what either resolves to.
            this.BuildLandingAnimation(builder);
            this.BuildTransition(builder);
        }

        /// <summary>
        /// The BuildLandingAnimation
        /// </summary>
        /// <param name="builder">The builder<see cref="ContainerBuilder"/></param>
        private void BuildLandingAnimation(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();
            // Flattens every icon group in the landing config into one list without duplicates.
            // For example, groups Scatter [a, b] and RespinScatter [b, c] give [a, b, c], passed
            // on with the fixed strings shown.
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>()
                    .LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            // Takes only the Scatter group from the same config. ToArray copies it into an array
            // when the component is first resolved in a scope.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, c.Resolve<ILandingIconsConfig>()
                    .LandingIcons[LandingIconType.Scatter].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // A second animator of the same kind for the RespinScatter group. Both are registered
            // as ILandingAnimator, so the scatter animation component receives both in its list.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, c.Resolve<ILandingIconsConfig>()
                    .LandingIcons[LandingIconType.RespinScatter].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }


        /// <summary>
        /// The BuildTransition
        /// </summary>
        /// <param name="builder">The builder<see cref="ContainerBuilder"/></param>
        private void BuildTransition(ContainerBuilder builder)
        {
            // Every controller in this method is registered as ITransitionController, so all of
            // them are available to a collection resolve.
            builder.RegisterType<Slot253BeginReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // AsSelf lets the reference wrapper below resolve this exact controller. Because it is
            // per scope, the wrapper and the direct ITransitionController registration share one
            // instance.
            builder.RegisterType<Slot253ReSpinsRecoveryTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Wraps the shared recovery controller and binds it to the transition from the
            // FreeSpinRecovery state to the RespinsRecovery state. The same recovery logic
            // therefore also serves that path, in addition to its own registration.
            builder.Register(c => new ReferenceTransitionController(
                    c.Resolve<Slot253ReSpinsRecoveryTransitionController>(),
                    TransitionIndex.FromType<FreeSpinRecoveryToRespinsRecovery<SpinResponse>>("FreeSpinRecovery", "RespinsRecovery")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // The end-of-respins controller is added last and is resolved only through
            // ITransitionController, not by its concrete type.
            builder.RegisterType<Slot253EndReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }
    }
}
