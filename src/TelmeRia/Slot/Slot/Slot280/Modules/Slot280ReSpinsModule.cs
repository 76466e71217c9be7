/*
 * Builds the Autofac registrations for the Slot280 re-spins feature: the start, end and info popup
 * modules, shared action and controller providers, the per-game re-spin controllers, state-machine
 * workers, sticky-icon renderers and jackpot parts. Load registers the popups and shared services
 * first, then calls one helper per group. Each worker is registered under a string name, and a
 * separate WorkerTransitionController registration looks that worker up by name and pairs it with
 * a TransitionIndex built from a transition type and its from/to state names. Most services are
 * InstancePerLifetimeScope, so consumers in one scope share a single instance; ExternallyOwned
 * types get a fresh instance per resolve and are not disposed by the container.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.RespinsSlot.End;
using TelmeRia.Shared.Slot.RespinsSlot.Info;
using TelmeRia.Shared.Slot.RespinsSlot.Start;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.Components.LockItLink.Config;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot269.Respin;
using TelmeRia.Slot.Slot.Slot269.Sticky;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Popups.Jackpot;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.InGameBonus;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.LockItLink;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins.Panels;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.StickyIcons;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.Panels;
using TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.ReSpins.Panels;
using TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins.Panels;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.ReSpins;
using Monosyne;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    /// <summary>
    /// Autofac module; its only entry point is Load, which the container calls once when the module
    /// is registered.
    /// </summary>
    public class Slot280ReSpinsModule : Module
    {
        /// <summary>
        /// Name keys that pair a re-spin counter panel registration with the controller that asks
        /// for it, since two panels are registered under the same interface.
        /// </summary>
        private class RespinPanel
        {
            public const string Slot1 = "Slot1";
            public const string Slot2 = "Slot2";
        }

        /// <summary>
        /// Registration names for the workers; each name is written once by a Named&lt;IWorker&gt;
        /// registration and read back by the ResolvedParameter of one or more transition
        /// controllers, so both sides must use the same constant.
        /// </summary>
        private class Workers
        {
            public const string SlotStop = nameof(SlotStop);
            public const string BeginReSpins = nameof(BeginReSpins);
            public const string EndReSpins = nameof(EndReSpins);
            public const string EndReSpinsAllMine = nameof(EndReSpinsAllMine);
            public const string RespinPreProcess = nameof(RespinPreProcess);
            public const string RespinProcess = nameof(RespinProcess);
            public const string RespinsRecovery = nameof(RespinsRecovery);
            public const string RespinsRetrigger = nameof(RespinsRetrigger);
        }

        /// <summary>
        /// Matched against constructor parameter names (p.Name) of Slot280InGameBonusProcessor
        /// rather than types; renaming that constructor parameter would stop this selector from
        /// matching it.
        /// </summary>
        private const string EffectsOverlayName = "effectsOverlay";
        private const string AfterWinWaitDurationName = "afterWinWaitDuration";

        /// <summary>
        /// Registers the popups and shared services, then each feature group; when a service is
        /// registered more than once, a plain Resolve returns the last registration while an
        /// IEnumerable resolve returns them all in registration order.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // The popup modules are nested modules, so their own Load runs as part of this
            // module's registration.
            builder.RegisterModule<ReSpinsStartPopupModule>();
            builder.RegisterModule<ReSpinsEndPopupModule>();
            builder.RegisterModule<ReSpinsInfoPopupModule>();

            // Any constructor parameter typed IReelSoundModel receives the instance keyed
            // "RegularSounds" instead of whatever unkeyed IReelSoundModel would be resolved by
            // type.
            builder.RegisterType<Slot280ReSpinsActionProvider>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IReelSoundModel),
                    (p, c) => c.ResolveKeyed<IReelSoundModel>("RegularSounds")))
                .InstancePerLifetimeScope();

            // This is the default ISlot280ReSpinsController; the EndReSpinsAllMine worker
            // registration further down overrides it with the AllMine controller.
            builder.RegisterType<Slot280ReSpinsControllerProvider>()
                .As<ISlot280ReSpinsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280ViewReelsExtractor>().InstancePerLifetimeScope();
            // ExternallyOwned with no lifetime given means a new instance on every resolve, and
            // the container never disposes it; whoever resolves it owns its cleanup.
            builder.RegisterType<Slot280JackpotPopupController>().ExternallyOwned();
            builder.RegisterType<ActionLauncher>().ExternallyOwned();

            // The helpers only add registrations; the helpers that follow are separate groups, so
            // moving them changes only which registration wins where a service type is registered
            // more than once.
            RegisterWorkers(builder);
            RegisterWildHowlStuff(builder);
            RegisterPearlsFromTheDeepStuff(builder);
            RegisterAllMineStuff(builder);
            RegisterVegasFireworksStuff(builder);
            RegisterStickyRenderers(builder);
            RegisterJackpots(builder);
        }

        /// <summary>
        /// The counter panel is built by a lambda so it can take a name convention object and the
        /// update delay read from ISlot280RespinConfig at resolve time.
        /// </summary>
        private void RegisterWildHowlStuff(ContainerBuilder builder)
        {
            // Registered as itself and as the Slot1-named panel; because the interface is
            // registered only by name, a plain Resolve<ISlot137RespinCounterPanel> would not find
            // it.
            builder.Register(c => new Slot280WHRespinCounterPanelComponent(
                    new Slot280WHRespinCounterNameConvention(),
                    c.Resolve<ISlot280RespinConfig>().RespinCounterUpdateDelay))
                .AsSelf()
                .Named<ISlot137RespinCounterPanel>(RespinPanel.Slot1)
                .InstancePerLifetimeScope();

            // The ResolvedParameter hands this controller the Slot1 panel, which is the only way
            // its ISlot137RespinCounterPanel parameter can be satisfied.
            builder.RegisterType<Slot280WHReSpinsController>()
                .WithParameter(
                    new ResolvedParameter((p, c) => p.ParameterType == typeof(ISlot137RespinCounterPanel),
                        (p, c) => c.ResolveNamed<ISlot137RespinCounterPanel>(RespinPanel.Slot1)))
                .As<ISlot280ReSpinsSlotController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Same pattern as the first game but keyed Slot2, so the two controllers never receive
        /// each other's counter panel.
        /// </summary>
        private void RegisterPearlsFromTheDeepStuff(ContainerBuilder builder)
        {
            builder.Register(c => new Slot280PFTDRespinCounterPanelComponent(
                    new Slot280PFTDRespinCounterNameConvention(),
                    c.Resolve<ISlot280RespinConfig>().RespinCounterUpdateDelay))
                .AsSelf()
                .Named<ISlot137RespinCounterPanel>(RespinPanel.Slot2)
                .InstancePerLifetimeScope();

            // Exposed both as its concrete type and as ISlot280ReSpinsSlotController, so other
            // registrations can depend on it directly.
            builder.RegisterType<Slot280PFTDReSpinsController>()
                .WithParameter(
                    new ResolvedParameter((p, c) => p.ParameterType == typeof(ISlot137RespinCounterPanel),
                        (p, c) => c.ResolveNamed<ISlot137RespinCounterPanel>(RespinPanel.Slot2)))
                .AsSelf()
                .As<ISlot280ReSpinsSlotController>()
                .InstancePerLifetimeScope();

            // Also bound to the Slot2 panel; within one lifetime scope it shares the same panel
            // instance as the controller above. It is registered only as itself, not as
            // ISlot280ReSpinsSlotController.
            builder.RegisterType<Slot280PFTD5IconsReSpinsController>()
                .WithParameter(
                    new ResolvedParameter((p, c) => p.ParameterType == typeof(ISlot137RespinCounterPanel),
                        (p, c) => c.ResolveNamed<ISlot137RespinCounterPanel>(RespinPanel.Slot2)))
                .InstancePerLifetimeScope();

            // This conditional controller, not the five-icon controller above, is the one added to
            // the ISlot280ReSpinsSlotController set.
            builder.RegisterType<Slot280PFTD5IconsReSpinsConditionalController>()
                .As<ISlot280ReSpinsSlotController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280PFTDIconsDimmer>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers the rect lock-it-link pieces, the in-game bonus controller and processor, the
        /// counter panel and the AllMine re-spin controller.
        /// </summary>
        private void RegisterAllMineStuff(ContainerBuilder builder)
        {
            // Default state controller for rect stack items; Slot280LockItLinkComponent below
            // receives the decorator instead of this one.
            builder.RegisterType<RectLockItLinkStateController>()
                .As<IStateController<RectLockItLinkStackItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280RectStackItemAnimationControllerFactory>()
                .As<IRectStackItemAnimationControllerFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RectLockItLinkStackItemComparer>()
                .As<IEqualityComparer<RectLockItLinkStackItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RectBoundleResourceManager>().InstancePerLifetimeScope();

            builder.RegisterType<Slot280ShakeReelEffect>()
                .As<IReelsEffect>()
                .InstancePerLifetimeScope();

            // The Slot190 bonus controller is reused here and exposed only through its generic
            // base type closed on Slot190BonusResult.
            builder.RegisterType<Slot190InGameBonusController>()
                .As<InGameBonusControllerBase<Slot190BonusResult>>()
                .InstancePerLifetimeScope();

            // Unlike the two other panels, this one gets no update delay and is exposed through
            // IRespinCounterPanel instead of the named ISlot137RespinCounterPanel.
            builder.Register(c => new Slot190RespinCounterPanelComponent(
                    new Slot280AMRespinCounterNameConvention()))
                .AsSelf()
                .As<IRespinCounterPanel>()
                .InstancePerLifetimeScope();

            // Every int constructor parameter matches this selector, so each one would receive
            // AllMineBonusGameId; a second int parameter would need its own selector.
            builder.RegisterType<Slot280StartBonusComponent>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot280RespinConfig>().AllMineBonusGameId))
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();

            // One registration under three services, so within a scope the minigame data provider,
            // the bonus animator and the concrete decorator are all the same instance.
            builder.RegisterType<Slot190AnimationStateControllerDecoratorComponent>()
                .AsSelf()
                .As<IMinigameDataProvider<IRectStackItemAnimationController>>()
                .As<IBonusLockItLinkAnimator<Size>>()
                .InstancePerLifetimeScope();

            // The IStateController parameter gets the decorator instead of
            // RectLockItLinkStateController, and any int parameter gets AllMineReelCount from the
            // config.
            builder.RegisterType<Slot280LockItLinkComponent>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IStateController<RectLockItLinkStackItem>),
                    (p, c) => c.Resolve<Slot190AnimationStateControllerDecoratorComponent>()))
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot280RespinConfig>().AllMineReelCount))
                .AsSelf()
                .As<ISlot280LockItLinkActivator>()
                .InstancePerLifetimeScope();

            // The converter takes the same AllMineReelCount as the lock-it-link component above,
            // keeping both sized to the same reel count.
            builder.RegisterType<RectLockItLinkItemConverter>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(int),
                    (p, c) => c.Resolve<ISlot280RespinConfig>().AllMineReelCount))
                .As<IStackItemConverter<RectLockItLinkStackItem>>()
                .InstancePerLifetimeScope();

            // The fake reel list is read from IRectLockItLinkConfig each time the selector is
            // built, not registered as its own service.
            builder.RegisterType<Slot190FakeReelSelector>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IList<RectFakeReelItem>),
                    (p, c) => c.Resolve<IRectLockItLinkConfig>().RespinBonusGameFakeReels))
                .InstancePerLifetimeScope();

            // Two parameters resolved by name: effectsOverlay gets the win bonus overlay duration
            // and afterWinWaitDuration gets the AllMine after-win wait; ExternallyOwned makes each
            // resolve a new processor that the container does not dispose.
            builder.RegisterType<Slot280InGameBonusProcessor>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.Name == EffectsOverlayName,
                    (p, c) => c.Resolve<IRectLockItLinkConfig>().WinBonusEffectOverlayDuration))
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.Name == AfterWinWaitDurationName,
                    (p, c) => c.Resolve<ISlot280RespinConfig>().AllMineAfterBonusWinWaitDuration))
                .As<IInGameBonusProcessor<IRectStackItemAnimationController, Slot190BonusResult>>()
                .ExternallyOwned();

            // Registered next to the processor with a matching generic signature.
            builder.RegisterType<Slot280InGameBonusProcessorFactory>()
                .As<IInGameProcessorFactory<IRectStackItemAnimationController, Slot190BonusResult>>()
                .InstancePerLifetimeScope();

            // AsSelf lets the EndReSpinsAllMine worker registration resolve this exact controller
            // rather than the default ISlot280ReSpinsController.
            builder.RegisterType<Slot280AMReSpinsController>()
                .AsSelf()
                .As<ISlot280ReSpinsSlotController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers the re-spin controller, panel, sticky icons, firework positions, lights and
        /// chips services of this game, one instance of each per scope.
        /// </summary>
        private void RegisterVegasFireworksStuff(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280VFReSpinsController>()
                .As<ISlot280ReSpinsSlotController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280VFRespinPanelController>()
                .As<IRespinPanelController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280VFStickyIconsController>()
                .As<ISlot280VFStickyIconsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280VFStickyIconsControl>()
                .As<ISlot280VFStickyControl>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FireworkPositionsCalculator>()
                .As<IFireworkPositionsCalculator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280VFRespinLightsController>()
                .As<IRespinLightsController>()
                .InstancePerLifetimeScope();

            // The Slot269 lights controller is registered next to the game's own
            // IRespinLightsController, under its own interface.
            builder.RegisterType<Slot269RespinLightsController>()
                .As<ISlot269RespinLightsController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280VFChipsInfoProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280VFFireworksController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280VFChipsActionProvider>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each worker is named, then bound to a state-machine edge by a WorkerTransitionController
        /// whose IWorker comes from ResolveNamed and whose TransitionIndex is supplied as a typed
        /// parameter.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280SlotStopWorker>()
                .Named<IWorker>(Workers.SlotStop)
                .InstancePerLifetimeScope();

            // The slot-stop worker runs on the MakeRequest to Stop edge of the begin-respins
            // transition type.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.SlotStop)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>(
                        "MakeRequest", "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280BeginReSpinsWorker>()
                .Named<IWorker>(Workers.BeginReSpins)
                .InstancePerLifetimeScope();

            // Binds the begin worker to the BeginRespins to Respins edge.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.BeginReSpins)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<BeginRespinsToRespins<SpinResponse>>(
                        "BeginRespins",
                        "Respins")))
                .InstancePerLifetimeScope();

            // Default end worker; its ISlot280ReSpinsController comes from the default
            // registration (Slot280ReSpinsControllerProvider).
            builder.RegisterType<Slot280EndReSpinsWorker>()
                .Named<IWorker>(Workers.EndReSpins)
                .InstancePerLifetimeScope();

            // Same worker type under a second name with the AllMine controller injected; being a
            // separate registration, it is a separate instance from the EndReSpins worker.
            builder.RegisterType<Slot280EndReSpinsWorker>()
                .Named<IWorker>(Workers.EndReSpinsAllMine)
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(ISlot280ReSpinsController),
                    (p, c) => c.Resolve<Slot280AMReSpinsController>()))
                .InstancePerLifetimeScope();

            // The plain end worker runs on the Stop to EndOfRespins edge.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.EndReSpins)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<StopToEndRespins<SpinResponse>>(
                        "Stop",
                        "EndOfRespins")))
                .InstancePerLifetimeScope();

            // The AllMine end worker serves two edges into EndOfRespins, from Bonus here and from
            // BonusRecovery next, both using ConditionalResponseTransition.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.EndReSpinsAllMine)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>(
                        "Bonus",
                        "EndOfRespins")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.EndReSpinsAllMine)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>(
                        "BonusRecovery",
                        "EndOfRespins")))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280RespinPreProcessWorker>()
                .Named<IWorker>(Workers.RespinPreProcess)
                .InstancePerLifetimeScope();

            // The pre-process worker runs when leaving Respins for MakeRequest, before the next
            // re-spin request.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinPreProcess)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<RespinsToMakeRequest>(
                        "Respins",
                        "MakeRequest")))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280RespinProcessWorker>()
                .Named<IWorker>(Workers.RespinProcess)
                .InstancePerLifetimeScope();

            // The process worker is bound twice with the same MakeRequest and Stop names; the two
            // TransitionIndex values differ only by transition type.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinProcess)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRespins<SpinResponse>>(
                        "MakeRequest",
                        "Stop")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinProcess)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<MakeRequestToEndRespins<SpinResponse>>(
                        "MakeRequest",
                        "Stop")))
                .InstancePerLifetimeScope();

            // The recovery worker serves two InitGame edges: into RespinsRecovery and into
            // BonusRecovery.
            builder.RegisterType<Slot280RespinsRecoveryWorker>()
                .Named<IWorker>(Workers.RespinsRecovery)
                .InstancePerLifetimeScope();

            // Uses WorkerTransitionFixTokenWorkaroundController instead of
            // WorkerTransitionController for both recovery edges.
            builder.RegisterType<WorkerTransitionFixTokenWorkaroundController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinsRecovery)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<Slot252InitToRespinsRecoveryTransition<SpinResponse>>(
                        "InitGame",
                        "RespinsRecovery")))
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionFixTokenWorkaroundController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinsRecovery)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<InitToBonusRecovery<SpinResponse>>(
                        "InitGame",
                        "BonusRecovery")))
                .InstancePerLifetimeScope();

            // The retrigger worker runs on the Stop to Respins edge taken by the Slot252 retrigger
            // transition type.
            builder.RegisterType<Slot280RespinsRetriggerWorker>()
                .Named<IWorker>(Workers.RespinsRetrigger)
                .InstancePerLifetimeScope();

            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IWorker),
                    (p, c) => c.ResolveNamed<IWorker>(Workers.RespinsRetrigger)))
                .WithParameter(
                    TypedParameter.From(TransitionIndex.FromType<Slot252StopToRespinsRetriggerTransition<SpinResponse>>(
                        "Stop",
                        "Respins")))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// The renderer components and controllers are shared per scope, while the three per-game
        /// renderers are ExternallyOwned, so each resolve creates a new one.
        /// </summary>
        private void RegisterStickyRenderers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280StickyIconRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280StickyIconRendererController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280IconFrameRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280IconFrameRendererController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280WHIconFrameRenderer>().ExternallyOwned();
            builder.RegisterType<Slot280WHStickyIconRenderer>().ExternallyOwned();
            builder.RegisterType<Slot280AMStickyIconRenderer>().ExternallyOwned();
        }

        /// <summary>
        /// Registers the jackpot controller, panel and data provider.
        /// </summary>
        private void RegisterJackpots(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280JackpotController>().InstancePerLifetimeScope();

            // The generic jackpot panel is closed on Slot253JackpotPanelItem and exposed only
            // through the matching interface.
            builder.RegisterType<JackpotPanel<Slot253JackpotPanelItem>>()
                .As<IJackpotPanel<Slot253JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            // Exposed as both IJackpotDataProvider and its concrete type, which resolve to one
            // shared instance per scope.
            builder.RegisterType<Slot280JackpotDataProviderComponent>()
                .As<IJackpotDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }
}
