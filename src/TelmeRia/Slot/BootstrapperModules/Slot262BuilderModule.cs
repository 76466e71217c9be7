/*
 * Wires the slot machine with id 262 into an Autofac container for a multi-engine slot. Load first
 * runs the base module's registrations, then the transition controllers, the nested state-machine
 * modules, the components, the config slices and the landing animators. Every registration is per
 * lifetime scope, so inside one scope each service resolves to one instance, and a component
 * exposed under several services through a single registration shares that instance. Slot262Config
 * is loaded once through the config manager, and its sections are exposed as narrower interfaces.
 * The lambda registrations read icon ids, engine indices and delays from those interfaces. Lambdas
 * run only at resolve time, so they may depend on services registered further down.
 */
using System.Collections.Generic;
using System.Linq;

using Autofac;

using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot252;
using TelmeRia.Slot.Slot.Slot252.Animations;
using TelmeRia.Slot.Slot.Slot252.Footer;
using TelmeRia.Slot.Slot.Slot262;
using TelmeRia.Slot.Slot.Slot262.Cash;
using TelmeRia.Slot.Slot.Slot262.Conditions;
using TelmeRia.Slot.Slot.Slot262.FeatureBet;
using TelmeRia.Slot.Slot.Slot262.FreeSpinCounter;
using TelmeRia.Slot.Slot.Slot262.GameStateMachine;
using TelmeRia.Slot.Slot.Slot262.IconEnumerator;
using TelmeRia.Slot.Slot.Slot262.Jackpot;
using TelmeRia.Slot.Slot.Slot262.Popups;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using TelmeRia.Slot.Slot.Slot262.Scatter;
using TelmeRia.Slot.Slot.Slot262.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot262.Sounds;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Multiplier;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.StickyLoader;
using TelmeRia.Slot.Slot.Slot262.TransitionControllers.FreeSpins;
using TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins;
using TelmeRia.Slot.SlotCommon;

using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Machine-specific module layered on MultiEngineComponentsBuilderModule. Where a service is
    /// registered more than once, Autofac returns the last registration for a single resolve, while
    /// an IEnumerable resolve returns all of them in registration order.
    /// </summary>
    public class Slot262BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Single source for the machine id: the same 262 is passed to LoadCustomConfig and to the
        /// spin requestor, so changing it here changes both together.
        /// </summary>
        private int MachineId => 262;

        /// <summary>
        /// base.Load runs first, so every registration made here comes after the base ones and
        /// takes precedence for single resolves of any service both register.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Transition controllers are registered before the services their lambdas resolve,
            // such as ISlotSwitcherController and Slot245WinLinesActionProvider. This works
            // because nothing is resolved until the container is built.
            RegisterTransitionControllers(builder);
            // Nested modules are added with SpinResponse as the response type, matching the
            // generic argument used by the behaviors, the spin requestor and the response
            // providers below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            // This is one of three IStateMachineBehavior registrations in this method, with the
            // extra-win one and Slot262GameStateMachineBehavior. A consumer of
            // IEnumerable<IStateMachineBehavior> receives all three, plus any the nested modules
            // add.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                   .As<IStateMachineBehavior>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>()
                   .As<IStateMachineBehavior>()
                   .InstancePerLifetimeScope();
            // The spin requestor lambda below resolves this same instance as its
            // IMultiplierDataProvider.
            builder.RegisterType<FeatureBetMultiplierDataProvider>()
                   .As<IMultiplierDataProvider>()
                   .InstancePerLifetimeScope();
            // FooterComponent is registered again further down with
            // Slot137FooterComponent<Slot242Footer>. Because that registration comes later, a
            // single FooterComponent resolve returns it, and this one appears only in
            // IEnumerable<FooterComponent>.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>()
                   .As<FooterComponent>()
                   .InstancePerLifetimeScope();
            // Registered without As, so it is resolvable only by its concrete type.
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                   .As<SlotCenteringComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                   .As<LineRendererComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                   .As<SpinGameLogicComponentListener>()
                   .InstancePerLifetimeScope();
            // Replaces ExperienceComponent with the respin variant for single resolves made in
            // this scope.
            builder.RegisterType<RespinExperienceComponent>()
                   .As<ExperienceComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                   .InstancePerLifetimeScope();
            // PostConstructionFactory.Create receives a delegate, not an instance, so the
            // Slot262SlotParams constructor runs inside that call. Its four inputs come from the
            // same context: the regular, multiplier and smart fake reels slices of Slot262Config,
            // and FeatureBetFeatureManager, which is the Slot221BetManager instance registered
            // below.
            builder.Register(
                       c => PostConstructionFactory.Create(
                           () => new Slot262SlotParams(
                               c.Resolve<ISlot262RegularConfig>(),
                               c.Resolve<ISlot262MultipliersConfig>(),
                               c.Resolve<ISlot262SmartFakeReelsConfig>(),
                               c.Resolve<FeatureBetFeatureManager>()))
                   )
                   .As<IGraphicsSlotParams>()
                   .InstancePerLifetimeScope();
            // Loaded once per lifetime scope with machine id 262. Every config-slice registration
            // below resolves this same object, so all slices come from one load.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot262Config>(MachineId))
                   .InstancePerLifetimeScope();
            // Exposed only as ReelEngineComponentBase. The MultiEngineDefaultReelEngineComponent
            // registered above is a separate component, resolved by its own type.
            builder.Register(c => new MultiEngineReelEngineComponent(true))
                   .As<ReelEngineComponentBase>()
                   .InstancePerLifetimeScope();
            // The draw-order component gets every multiplier icon id, copied into a new List.
            builder.Register(
                       c =>
                           new MultiEngineIconsDrawOrderComponent(
                               c.Resolve<ISlot262MultipliersConfig>().AllMultiplierIcons.ToList()
                           )
                   )
                   .InstancePerLifetimeScope();
            // Built by hand because MachineId is a plain int the container cannot supply. All
            // other arguments are resolved services, among them the
            // FeatureBetMultiplierDataProvider registered above and the same
            // IResponseProvider<SpinResponse> that the win-lines provider uses.
            builder.Register(
                       c =>
                           new MultiEngineSpinRequestor(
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
                               MachineId)
                   ).As<ISpinRequestor<SpinResponse>>()
                    .InstancePerLifetimeScope();
            builder.RegisterType<Slot262ConditionRegistrar>()
                   .As<IConditionRegistrar>()
                   .InstancePerLifetimeScope();
            // Third IStateMachineBehavior added in this method, and the only machine-specific one.
            builder.RegisterType<Slot262GameStateMachineBehavior<SpinResponse>>()
                   .As<IStateMachineBehavior>()
                   .InstancePerLifetimeScope();
            // One instance serves as RegularSpinAnimationComponent and as the ISlotActionProvider
            // keyed SpinType.Regular. That key is the one the begin-respins transition controller
            // resolves.
            builder.RegisterType<Slot218RegularSpinAnimationComponent>()
                   .As<RegularSpinAnimationComponent>()
                   .Keyed<ISlotActionProvider>(SpinType.Regular)
                   .InstancePerLifetimeScope();
            // Keyed SpinType.Bonus. The respin process transition controller resolves
            // ISlotActionProvider with this key, so it gets the same instance that also serves as
            // FreeSpinAnimationComponent and ISlot252SlotActionProvider.
            builder.RegisterType<Slot252RespinFreeSpinAnimationComponent>()
                   .As<FreeSpinAnimationComponent>()
                   .Keyed<ISlotActionProvider>(SpinType.Bonus)
                   .As<ISlot252SlotActionProvider>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot199ScatterAnimationComponent>()
                   .As<ScatterAnimationComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262FeatureBetComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot252TotalWinAnimationComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>()
                   .As<BaseGameLogicComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot155IconModelComponent>()
                   .As<DefaultIconModelComponent>()
                   .InstancePerLifetimeScope();
            // Second FooterComponent registration. Being later, it is the one single resolves
            // return.
            builder.RegisterType<Slot137FooterComponent<Slot242Footer>>()
                   .As<FooterComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinMultiplierAnimator>()
                   .As<ISlot262RespinMultiplierAnimator>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262EngineProvider>()
                   .As<ISlot262EngineProvider>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262PotsProvider>()
                   .As<ISlot262PotsProvider>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262StickyLoader>()
                   .As<ISlot262StickyLoader>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RandomReelsProvider>()
                   .As<ISlot262RandomReelsProvider>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262FrameController>()
                   .As<ISlot262FrameController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262StickyController>()
                   .As<ISlot262StickyController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262IconMovementController>()
                   .As<IIconMovementController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262StickyIconComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262IconEnumeratorComponent>()
                   .As<IconEnumeratorComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262ScatterGameSelectorComponent>()
                   .InstancePerLifetimeScope();
            // One instance sits behind both interfaces, so calls through either reach the same
            // object. State set through the controller side, which the begin-respins controller
            // uses, is visible through the monitor side.
            builder.RegisterType<Slot262ReelMultiplierController>()
                   .As<ISlot262ReelMultiplierController>()
                   .As<ISlot262ReelMultiplierMonitor>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262ReelMultiplierComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>()
                   .InstancePerLifetimeScope();
            // The begin-respins transition controller resolves this as its
            // ISlotSwitcherController.
            builder.RegisterType<Slot262SlotSwitcherController>()
                   .As<ISlotSwitcherController>()
                   .InstancePerLifetimeScope();
            // One instance serves as both the popup controller and the recovery controller, so
            // both roles work on shared state.
            builder.RegisterType<Slot252EventReSpinsPopupController>()
                   .As<IReSpinsPopupController>()
                   .As<IReSpinsRecoveryController>()
                   .InstancePerLifetimeScope();
            // Slot262IconsCashComponent below receives this provider as its ICashIconsController.
            builder.RegisterType<Slot242IconsValueProvider>()
                   .As<ICashIconsController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotTooltipComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262FreeSpinCounterComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot252FooterEventSenderComponent>()
                   .As<FooterEventSenderComponent>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262PopupController>()
                   .As<ISlot262PopupController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262SoundProvider>()
                   .As<ISlot262SoundProvider>()
                   .InstancePerLifetimeScope();
            // Each slice lambda resolves the scoped Slot262Config and returns one of its
            // properties, so resolving a slice never triggers a second config load.
            builder.Register(c => c.Resolve<Slot262Config>().Regular)
                   .As<ISlot262RegularConfig>()
                   .InstancePerLifetimeScope();
            // The Respins section is exposed three times, as the respins, scatter and pots config.
            // The three registrations are separate, but each reads the Respins property of the
            // same Slot262Config object.
            builder.Register(c => c.Resolve<Slot262Config>().Respins)
                   .As<ISlot262RespinsConfig>()
                   .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot262Config>().Respins)
                   .As<ISlot262ScatterConfig>()
                   .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot262Config>().Respins)
                   .As<ISlot262PotsConfig>()
                   .InstancePerLifetimeScope();
            // The Switcher section backs the shared ISlotSwitchEngineConfig interface, not a
            // machine-specific one.
            builder.Register(c => c.Resolve<Slot262Config>().Switcher)
                   .As<ISlotSwitchEngineConfig>()
                   .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot262Config>().Multipliers)
                   .As<ISlot262MultipliersConfig>()
                   .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot262Config>().RandomReels)
                   .As<ISlot262RandomReelsConfig>()
                   .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot262Config>().SmartFakeReels)
                   .As<ISlot262SmartFakeReelsConfig>()
                   .InstancePerLifetimeScope();
            // The whole config, not a section, is exposed as IJackpotConfig.
            // Slot262JackpotComponent receives it together with the progressive ids from the
            // regular slice.
            builder.Register(c => c.Resolve<Slot262Config>())
                   .As<IJackpotConfig>()
                   .InstancePerLifetimeScope();
            // The cash component's icon list is the first tuple element of PotIconIds followed by
            // FreeSpinsMultiplierIcons. For example, a first element of {20, 21} and multiplier
            // icons {30} give {20, 21, 30}. The regular engine index is passed last.
            builder.Register(
                       c => new Slot262IconsCashComponent(
                           c.Resolve<ICashIconsController>(),
                           c.Resolve<IStartGameResponseProvider>(),
                           c.Resolve<ISlot262PotsConfig>().PotIconIds.Item1.ToList()
                            .Concat(c.Resolve<ISlot262MultipliersConfig>().FreeSpinsMultiplierIcons)
                            .ToArray(),
                           c.Resolve<ISlot262RegularConfig>().RegularEngineIndex)
                   )
                   .InstancePerLifetimeScope();
            builder.Register(
                       c => new Slot262JackpotComponent(
                           c.Resolve<ISlot262RegularConfig>().JackpotProgressiveIds,
                           c.Resolve<IJackpotConfig>())
                   )
                   .InstancePerLifetimeScope();
            // Exposed only under its concrete type, which is how the begin-respins controller
            // resolves it. Its sound model is the IReelSoundModel keyed "FreeSpinsSounds", so
            // resolving this needs that keyed registration; Autofac throws if it is absent.
            builder.Register(
                       c => new Slot245WinLinesActionProvider(
                           c.Resolve<IResponseProvider<SpinResponse>>(),
                           c.Resolve<IMultiReelEngine>(),
                           c.Resolve<ILineModelProvider>(),
                           c.Resolve<IReelsLinesObject>(),
                           c.Resolve<IMultiGameConfig>(),
                           c.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds"),
                           c.Resolve<IEventAggregator>(),
                           c.Resolve<ISlot262RegularConfig>().RegularEngineIndex)
                   )
                   .InstancePerLifetimeScope();
            // One bet manager instance is shared under its own type, GameFeatureManager and
            // FeatureBetFeatureManager. The last is what the slot params factory above receives.
            builder.RegisterType<Slot221BetManager>()
                   .AsSelf()
                   .As<GameFeatureManager>()
                   .As<FeatureBetFeatureManager>()
                   .InstancePerLifetimeScope();
            // The counter panel is shared as itself and as ISlot137RespinCounterPanel, the
            // interface the begin-respins controller takes. Its update delay comes from the
            // Respins section, and each panel gets its own new name-convention object.
            builder.Register(
                       c => new Slot137RespinCounterPanelComponent(
                           new Slot137RespinCounterNameConvention(),
                           c.Resolve<Slot262Config>().Respins.RespinCounterUpdateDelay)
                   )
                   .AsSelf()
                   .As<ISlot137RespinCounterPanel>()
                   .InstancePerLifetimeScope();
            // The landed-icon list is multiplier icons, then pot and jackpot icons, then the
            // scatter id, which is wrapped in a one-item list so it can be concatenated. For
            // example, {30}, {40, 41} and scatter 9 give {30, 40, 41, 9}. The "anim" and
            // "anticipation" strings are fixed here rather than read from config.
            builder.Register(
                       c =>
                           new LandedIconComponent(
                               c.Resolve<ISlot262MultipliersConfig>().AllMultiplierIcons
                                .Concat(c.Resolve<ISlot262PotsConfig>().AllPotAndJackpotsIcons)
                                .Concat(new List<int>
                                    {
                                        c.Resolve<ISlot262RegularConfig>().ScatterIconId
                                    }
                                )
                            .ToList(),
                               "anim",
                               "anticipation")
                   )
                   .InstancePerLifetimeScope();
            // First of two ILandingAnimator registrations. Both are limited to the regular engine
            // index and pass false and five 1s. This one passes 1 as its third argument and the
            // multiplier, pot and jackpot icons. IEnumerable<ILandingAnimator> yields both in this
            // order, while a single resolve returns the scatter one below.
            builder.Register(
                       c =>
                           new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                               new List<int> { c.Resolve<ISlot262RegularConfig>().RegularEngineIndex },
                               false,
                               1,
                               new[] { 1, 1, 1, 1, 1 },
                               c.Resolve<ISlot262MultipliersConfig>().AllMultiplierIcons
                                .Concat(c.Resolve<ISlot262PotsConfig>().AllPotAndJackpotsIcons)
                                .ToArray()
                           ))
                   .As<ILandingAnimator>()
                   .InstancePerLifetimeScope();

            // Differs from the animator above only in its third argument, 3, and in its icon set,
            // which holds just the scatter id.
            builder.Register(
                       c =>
                           new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                               new List<int> { c.Resolve<ISlot262RegularConfig>().RegularEngineIndex },
                               false,
                               3,
                               new[] { 1, 1, 1, 1, 1 },
                               new[] { c.Resolve<ISlot262RegularConfig>().ScatterIconId }
                           ))
                   .As<ILandingAnimator>()
                   .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Every controller here is registered as ITransitionController, so a consumer of
        /// IEnumerable&lt;ITransitionController&gt; receives them in this order.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // The begin-respins controller draws on services from Load: the Regular-keyed action
            // provider, the win-lines provider by concrete type, the counter panel, and the random
            // reels, sticky, reel multiplier and frame controllers.
            builder.Register(
                       c => new Slot262BeginReSpinsTransitionController(
                           c.Resolve<ISlotSwitcherController>(),
                           c.Resolve<IReSpinsPopupController>(),
                           c.ResolveKeyed<ISlotActionProvider>(SpinType.Regular),
                           c.Resolve<Slot245WinLinesActionProvider>(),
                           c.Resolve<ISlot137RespinCounterPanel>(),
                           c.Resolve<IResponseProvider<SpinResponse>>(),
                           c.Resolve<IStageHolder>(),
                           c.Resolve<ISlot262RandomReelsProvider>(),
                           c.Resolve<ISlot262StickyController>(),
                           c.Resolve<ISlot262ReelMultiplierController>(),
                           c.Resolve<ISlot262FrameController>()))
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            // Takes the Bonus-keyed action provider, which is the
            // Slot252RespinFreeSpinAnimationComponent instance.
            builder.Register(
                       c => new Slot262RespinProcessTransitionController(
                           c.ResolveKeyed<ISlotActionProvider>(SpinType.Bonus))
                   )
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinPreProcessTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262EndReSpinsTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinsRecoveryTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinsRecoveryBeforeScatterTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinsRecoveryAfterScatterTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinsRetriggerTransitionController>()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            // AsSelf lets the two ReferenceTransitionController registrations below resolve this
            // exact scoped instance. The same controller is then reachable directly and through
            // both references.
            builder.RegisterType<Slot262EndFreeSpinsTransitionController>()
                   .AsSelf()
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            // Wraps the end-free-spins controller with a TransitionIndex built from
            // EndOfFreeSpinExtraWinTransition and the names "EndOfFreeSpins" and "BigWin".
            builder.Register(
                       c => new ReferenceTransitionController(
                           c.Resolve<Slot262EndFreeSpinsTransitionController>(),
                           TransitionIndex.FromType<EndOfFreeSpinExtraWinTransition<SpinResponse>>(
                               "EndOfFreeSpins",
                               "BigWin")
                       )
                   )
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
            // Same wrapper for the "MegaWin" pairing; only the second name differs from the
            // registration above.
            builder.Register(
                       c => new ReferenceTransitionController(
                           c.Resolve<Slot262EndFreeSpinsTransitionController>(),
                           TransitionIndex.FromType<EndOfFreeSpinExtraWinTransition<SpinResponse>>(
                               "EndOfFreeSpins",
                               "MegaWin")
                       )
                   )
                   .As<ITransitionController>()
                   .InstancePerLifetimeScope();
        }
    }
}
