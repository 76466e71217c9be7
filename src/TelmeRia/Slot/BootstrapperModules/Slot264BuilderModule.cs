/*
 * Registers in an Autofac container builder the services for slot machine 264, on top of the
 * multi-engine base module. These cover its config and config sections exposed as interfaces, the
 * game state machine and behaviors, footers, animations for spins, respins, free spins and
 * landing, sticky icons, jackpot, cash icons, the spin requestor and the transition controllers.
 * Load runs the base registrations first, then its own, and calls RegisterTransitionControllers
 * partway through. Each component registered directly here is per lifetime scope, so one scope
 * loads Slot264Config once and every section registration reads that same instance. Lambda
 * registrations run only at resolve time, so their order within Load does not affect their
 * dependencies.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot252;
using TelmeRia.Slot.Slot.Slot252.Animations;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Slot.Slot252.TransitionControllers.FreeSpins;
using TelmeRia.Slot.Slot.Slot253.StateMachine;
using TelmeRia.Slot.Slot.Slot262.IconEnumerator;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins;
using TelmeRia.Slot.Slot.Slot264;
using TelmeRia.Slot.Slot.Slot264.AnimationComponents;
using TelmeRia.Slot.Slot.Slot264.Engine;
using TelmeRia.Slot.Slot.Slot264.Footer;
using TelmeRia.Slot.Slot.Slot264.FreeSpins;
using TelmeRia.Slot.Slot.Slot264.GameStateMachine;
using TelmeRia.Slot.Slot.Slot264.Jackpot;
using TelmeRia.Slot.Slot.Slot264.Mapping;
using TelmeRia.Slot.Slot.Slot264.ReSpins;
using TelmeRia.Slot.Slot.Slot264.ResponseProvider;
using TelmeRia.Slot.Slot.Slot264.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using TelmeRia.Slot.Slot.Slot264.StickyIcons.StickyLoader;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Slots.Common;
using Slots.Common.StagesBase;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot264BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Machine number used both to load the custom config and as an argument to the spin
        /// requestor.
        /// </summary>
        private int MachineId => 264;

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations go in first. For a single resolve, Autofac uses the last
            // registration of a service, so registrations below for a service the base also
            // registers take precedence.
            base.Load(builder);

            builder.RegisterType<InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>>().InstancePerLifetimeScope();

            // Adds the registrations of a nested module, typed on SpinResponse, as part of this
            // module's load.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();

            builder.RegisterModule<Slot253ExtraWinStateBehaviorModule<SpinResponse>>();

            // This and the Slot137 footer two lines below are both registered as FooterComponent.
            // A single resolve returns the later one, and IEnumerable<FooterComponent> receives
            // both in this order.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterComponent<Slot242Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // Builds the graphics params from Slot264Config and the smart fake reels section. That
            // section itself comes from Slot264Config, so both arguments come from the same scope
            // instance.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot264SlotParams(
                    c.Resolve<Slot264Config>(),
                    c.Resolve<ISlot262SmartFakeReelsConfig>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Loads this machine's config by MachineId once per lifetime scope. The section
            // registrations that follow resolve this instance instead of loading again.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot264Config>(MachineId))
                .AsSelf()
                .InstancePerLifetimeScope();
            // Each of these registrations exposes one property of the shared config as its own
            // interface. Consumers then depend on only their section, and every section belongs to
            // the same loaded config.
            builder.Register(c => c.Resolve<Slot264Config>().RandomReels)
                .As<ISlot262RandomReelsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().Respins)
                .As<ISlot262RespinsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().SmartFakeReels)
                .As<ISlot262SmartFakeReelsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().JackpotPanelConfig)
                .As<IJackpotConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().JackpotIconsConfig)
                .As<IJackpotIconsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().ScatterWinConfig)
                .As<IScatterWinConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot264Config>().AnticipationMaxIconForWin)
                .As<ISlot222AnticipationMaxIconForWinConfig>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot264EngineDataProvider>().As<ISlot264EngineDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot264MappingDataProvider>().As<ISlot264MappingDataProvider>().InstancePerLifetimeScope();

            RegisterTransitionControllers(builder);

            // The null multiplier provider is the one the spin requestor at the end of Load
            // receives for IMultiplierDataProvider.
            builder.RegisterType<NullMultiplierDataProvider>()
                .As<IMultiplierDataProvider>()
                .InstancePerLifetimeScope();

            // Built with a lambda so that the boolean constructor argument can be passed. The
            // concrete default engine on the next line is registered separately, only as itself.
            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot262IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // The state machine component is exposed as BaseGameLogicComponent, and the two
            // IStateMachineBehavior registrations below reach IEnumerable consumers in
            // registration order, respin behavior first.
            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264GameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

            builder.RegisterType<EventReSpinsPopupController>().As<IReSpinsPopupController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot264RespinsForceFinishAnimationController>().As<IRespinsForceFinishAnimationController>().InstancePerLifetimeScope();
            // One registration serves both services, so the concrete animation and the
            // SpinType.Regular keyed action provider share one instance per scope. The
            // begin-respins controller resolves it through that key.
            builder.RegisterType<Slot264RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().Keyed<ISlotActionProvider>(SpinType.Regular).InstancePerLifetimeScope();
            // Registered under three services that share one instance: the free spin animation,
            // the SpinType.FreeSpin keyed action provider the respin process controller resolves,
            // and the Slot252 action provider.
            builder.RegisterType<Slot264RespinsFreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().Keyed<ISlotActionProvider>(SpinType.FreeSpin).As<ISlot252SlotActionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // The switcher section is exposed as ISlotSwitchEngineConfig. The cash icon
            // registration below reads the same object through ISlotSwitcherConfig instead.
            builder.Register(c => c.Resolve<Slot264Config>().Switcher).As<ISlotSwitchEngineConfig>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264SlotSwitcherController>().As<ISlotSwitcherController>().InstancePerLifetimeScope();

            // The counter panel is built with a fresh name convention and the update delay from
            // the respins section. It is registered both as itself and as its interface, so both
            // resolve to the same panel.
            builder.Register(c => new Slot137RespinCounterPanelComponent(
                    new Slot137RespinCounterNameConvention(),
                    c.Resolve<Slot264Config>().Respins.RespinCounterUpdateDelay))
                .As<Slot137RespinCounterPanelComponent>()
                .As<ISlot137RespinCounterPanel>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot264RandomReelsProvider>().As<ISlot262RandomReelsProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264StickyController>().As<ISlot264StickyController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264StickyIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264StickyLoader>().As<ISlot264StickyLoader>().InstancePerLifetimeScope();

            builder.RegisterType<Slot264IconsAnimationController>().As<IIconsAnimationController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264ResponseModifier>().As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264ProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();

            builder.RegisterType<Slot252UserDataProvider>().As<ISlot252UserDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot264JackpotWinPopupController>().As<IJackpotWinPopupController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264JackpotComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137RespinSoundsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot238StartSlotPopupComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot242IconsValueProvider>().As<ICashIconsController>().InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsActivityEngineDetector>().As<IActivityFreeSpinsDetector>().InstancePerLifetimeScope();

            // Passes the regular cash icon ids and a two-element mode array: the regular slot mode
            // first, then the free spin mode. Both modes are read by casting the switcher section
            // to ISlotSwitcherConfig, and the cast throws InvalidCastException if the section does
            // not implement it.
            builder.Register(c => new Slot137IconsCashComponent(
                    c.Resolve<ICashIconsController>(),
                     c.Resolve<Slot264Config>().Regular.CashIconsIds.ToArray(),
                     new[] { ((ISlotSwitcherConfig)c.Resolve<Slot264Config>().Switcher).RegularSlotMode, ((ISlotSwitcherConfig)c.Resolve<Slot264Config>().Switcher).FreeSpinSlotMode }))
                .InstancePerLifetimeScope();

            // The icon ids are the Value of the first IconReplaceRules entry with 1 appended. For
            // example, a Value of {5, 7} gives {5, 7, 1}. First throws InvalidOperationException
            // when IconReplaceRules is empty.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<ISlot262SmartFakeReelsConfig>().IconReplaceRules.First().Value.Concat(new List<int> { 1 }).ToList(),
                    "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            // The first of two landing animators registered as ILandingAnimator, both using the
            // engine indexes of mode 0. IEnumerable<ILandingAnimator> gets them in this order,
            // while a single resolve returns the second.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    c.Resolve<Slot264Config>().Switcher.GetModeEngineIndexes(0),
                    false, 3, new[] { 0, 1, 1, 1, 0 },
                    new[] { 1 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Differs from the one above in its numeric argument and its five-entry array. It
            // takes the first IconReplaceRules entry's icon ids as they are, without the appended
            // 1 used for LandedIconComponent.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    c.Resolve<Slot264Config>().Switcher.GetModeEngineIndexes(0),
                    false, 1, new[] { 3, 3,
                                      3, 3,
                                      3 },
                    c.Resolve<ISlot262SmartFakeReelsConfig>().IconReplaceRules.First().Value.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Registered only as its concrete type, which is how the begin-respins controller
            // resolves it. Resolution needs a sound model keyed "FreeSpinsSounds" and a non-empty
            // RegularEngineIndexList, because index 0 is read. A missing key or an empty list
            // makes this resolve throw.
            builder.Register(c => new Slot264WinLinesActionProvider(
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ILineModelProvider>(),
                c.Resolve<IReelsLinesObject>(),
                c.Resolve<IMultiGameConfig>(),
                c.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds"),
                c.Resolve<IEventAggregator>(),
                c.Resolve<Slot264Config>().Regular.RegularEngineIndexList[0],
                c.Resolve<IMultiEngineResponseHolder>(),
                c.Resolve<IMultiEngineSlotParams>(),
                c.Resolve<IMultiEngineReelsLinesObject>()
                )).InstancePerLifetimeScope();

            // The spin requestor receives this module's MachineId and -1 as its last two
            // arguments. Its multiplier provider is the null provider registered above.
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
                MachineId,
                -1))
               .As<ISpinRequestor<SpinResponse>>()
               .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers nine controllers, all as ITransitionController, so a consumer of
        /// IEnumerable&lt;ITransitionController&gt; receives all of them in this order. The first
        /// two are built by lambda with explicit arguments, and the rest get their constructor
        /// dependencies from the container.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // Pulls in the regular keyed action provider and the concrete win lines provider,
            // along with the switcher, popup, counter panel, sticky, footer, icon animation,
            // engine and random reels services that this module registers or that the base
            // provides.
            builder.Register(c => new Slot264BeginReSpinsTransitionController(
                c.Resolve<ISlotSwitcherController>(),
                c.Resolve<IReSpinsPopupController>(),
                c.ResolveKeyed<ISlotActionProvider>(SpinType.Regular),
                c.Resolve<Slot264WinLinesActionProvider>(),
                c.Resolve<ISlot137RespinCounterPanel>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<IStageHolder>(),
                c.Resolve<ISlot264StickyController>(),
                c.Resolve<ISpinStopFooter>(),
                c.Resolve<IIconsAnimationController>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ISlot262RandomReelsProvider>())
            ).As<ITransitionController>().InstancePerLifetimeScope();

            // Depends on the FreeSpin keyed action provider, so it drives the respin process with
            // the same per-scope instance that is registered as the free spin animation.
            builder.Register(c => new Slot264RespinProcessTransitionController(
                    c.ResolveKeyed<ISlotActionProvider>(SpinType.FreeSpin),
                    c.Resolve<ISlot264StickyController>(),
                    c.Resolve<IStageHolder>())
                ).As<ITransitionController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot264EndFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264RespinPreProcessTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264EndReSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot264RespinsRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot262RespinsRetriggerTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252BeginFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot252FreeSpinsRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
        }
    }
}
