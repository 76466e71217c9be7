/*
 * Configures the Autofac container for one multi-engine slot game with a respins feature. It loads
 * shared modules and reads a custom config once for the current slot id, then exposes that
 * config's sections as services. It registers the reel, landing, sticky-icon, jackpot, progress
 * and footer components against the shared base types. The respins flow is built from small named
 * workers grouped into two composite sequences. One transition controller and one state controller
 * pick up those sequences by name. Nearly every registration is InstancePerLifetimeScope, so
 * components resolved within one scope share a single instance.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.End;
using TelmeRia.Shared.Slot.RespinsSlot.Info;
using TelmeRia.Shared.Slot.RespinsSlot.Start;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot204;
using TelmeRia.Slot.Slot.Slot204.Icon;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using TelmeRia.Slot.Slot.Slot204.Jackpot;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot276.Footer;
using TelmeRia.Slot.Slot.Slot287;
using TelmeRia.Slot.Slot.Slot287.Banks;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.Footer;
using TelmeRia.Slot.Slot.Slot287.FreeSpins;
using TelmeRia.Slot.Slot.Slot287.Jackpot;
using TelmeRia.Slot.Slot.Slot287.Progress;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using TelmeRia.Slot.Slot.Slot287.Workers;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using ILandingAnimator = TelmeRia.Slot.Components.LandingAnimator.ILandingAnimator;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot287BuilderModule : MultiEngineComponentsBuilderModule
	{
		/// <summary>
		/// These names key the named IWorker registrations. nameof makes each value equal to its
		/// identifier, so the constant used to register a worker and the one used to compose a
		/// sequence cannot drift apart. The names "Progress", "PanelShow", "ReSpinsBegin" and
		/// "ReSpinsFinish" are written as literals further down and must be kept in step by hand.
		/// </summary>
		private const string SwitchFromRespins = nameof(SwitchFromRespins);
		private const string SwitchToRespins = nameof(SwitchToRespins);
		private const string GiantAnimation = nameof(GiantAnimation);
		private const string StartRespinPopup = nameof(StartRespinPopup);
		private const string InfoRespinPopup = nameof(InfoRespinPopup);
		private const string EndRespinPopup = nameof(EndRespinPopup);
		private const string EndRespinSound = nameof(EndRespinSound);
		private const string UnlockFooter = nameof(UnlockFooter);
		private const string ShowCounter = nameof(ShowCounter);
		private const string ResetCounter = nameof(ResetCounter);
		private const string FinishCounter = nameof(FinishCounter);
		private const string JackpotWin = nameof(JackpotWin);
		private const string StickIcons = nameof(StickIcons);
		private const string StickyWin = nameof(StickyWin);
		private const string FrameHide = nameof(FrameHide);

		/// <summary>
		/// Base registrations run first. Autofac resolves the last registration of a service by
		/// default, so for any service the base registers directly, the registration below is the
		/// one a single-service resolve returns.
		/// </summary>
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.RegisterModule<Slot137BuilderModule>();
			builder.RegisterModule<ExtraWinModule<SpinResponse>>();
			builder.RegisterModule<StateMachineExtraWinPopupModule>();
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			builder.RegisterModule<ReSpinsStartPopupModule>();
			builder.RegisterModule<ReSpinsEndPopupModule>();
			builder.RegisterModule<ReSpinsInfoPopupModule>();
			
			// A single detector per scope is shared by the dimmed-icons component, the overlay
			// sticky component and the giant sticky component's detector chain. All three
			// therefore see the same detector state.
			builder.Register(c => new Slot204BaseRespinDetector(5))
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287FooterComponent>()
				.As<FooterComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287SlotParams>()
				.InstancePerLifetimeScope();

			// Forwarding to the Slot287SlotParams registration rather than registering the type
			// twice means IGraphicsSlotParams and Slot287SlotParams resolve to the same instance
			// within a scope.
			builder.Register(c => c.Resolve<Slot287SlotParams>())
				.As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();

			// The custom config is loaded once per scope for the slot id held in
			// ICurrentSlotIdStorage. Every section registered below reads a property of this one
			// object instead of loading the config again.
			builder.Register(c => c
					.Resolve<ISlotConfigManager>()
					.LoadCustomConfig<Slot287Config>(c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId))
				.InstancePerLifetimeScope();

			// Each section is registered under the type of the property it reads, so consumers can
			// ask for just that section.
			builder.Register(c => c.Resolve<Slot287Config>().Respins)
				.InstancePerLifetimeScope();

			builder.Register(c => c.Resolve<Slot287Config>().Progress)
				.InstancePerLifetimeScope();
			
			builder.Register(c => c.Resolve<Slot287Config>().Icons)
				.InstancePerLifetimeScope();
			
			builder.Register(c => c.Resolve<Slot287Config>().Common)
				.InstancePerLifetimeScope();

			// The switcher section is exposed only through ISlotSwitcherConfig, so resolving it by
			// its concrete type will fail.
			builder.Register(c => c.Resolve<Slot287Config>().Switcher)
				.As<ISlotSwitcherConfig>()
				.InstancePerLifetimeScope();
			
			// The jackpot section is exposed only as ISlot204JackpotIconStates. The overlay sticky
			// component and the giant sticky component both read JackpotIconStates through it.
			builder.Register(c => c.Resolve<Slot287Config>().Jackpot)
				.As<ISlot204JackpotIconStates>()
				.InstancePerLifetimeScope();

			// The reels modifier gets a composite of free-spins and respins detectors with
			// ActiveOnAny(true). GiantCashIconIds is copied with ToList. AsSelf lets the provider
			// factory below receive this same scoped instance that is also exposed as
			// IResponseModifier.
			builder.Register(c => new Slot204ResponseReelsModifier(
					new CompositeActivityEngineDetector(
						new FreeSpinsActivityEngineDetector(),
						new ReSpinsActivityEngineDetector())
					.ActiveOnAny(true),
					c.Resolve<Slot287CommonConfig>().GiantReelBounds,
					c.Resolve<Slot287IconsConfig>().GiantCashIconIds.ToList(),
					c.Resolve<Slot287IconsConfig>().EmptyIconId))
				.AsSelf()
				.As<IResponseModifier<SpinResponse>>()
				.InstancePerLifetimeScope();
			
			// The adapter component is what callers get when they resolve BaseGameLogicComponent.
			builder.RegisterType<GameStateMachineAdapterComponent>()
				.As<BaseGameLogicComponent>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<RespinsGenericGameStateMachineAdapter<SpinResponse>>()
				.As<IGameStateMachineAdapter>()
				.InstancePerLifetimeScope();
			
			// Three behaviors are registered as IStateMachineBehavior. Resolving
			// IEnumerable<IStateMachineBehavior> yields all three in registration order. A single
			// resolve returns only the last one, Slot287StateMachineBehavior.
			builder.RegisterType<Slot287ReSpinExtraWinBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287StateMachineBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
			
			// FreeSpinsEngineIndexes[0] throws if that array is empty. GiantCashIconIds.Last()
			// throws InvalidOperationException if that sequence is empty. Either failure surfaces
			// when the icon enumerator is first resolved, not when the container is built.
			builder.Register(c => new Slot204IconEnumeratorComponent(
					c.Resolve<IRespinHelper>(),
					c.Resolve<Slot287IconsConfig>().EmptyIconId,
					c.Resolve<Slot287CommonConfig>().RegularEngineIndex,
					c.Resolve<Slot287CommonConfig>().FreeSpinsEngineIndexes[0],
					c.Resolve<Slot287IconsConfig>().GiantCashIconIds.Last(),
					c.Resolve<Slot287IconsConfig>().IconsMapping))
				.As<IconEnumeratorComponent>()
				.InstancePerLifetimeScope();

			// Two modifiers are combined into the net API factory. The Slot137 modifier is created
			// fresh here from the icon config. The Slot204 modifier is the scoped instance
			// registered above, so it shares any state with the IResponseModifier registration.
			builder.Register(c => new Game137NetApiProviderFactory(
					new Slot137ResponseReelsModifier(
						c.Resolve<Slot287IconsConfig>().NonReplaceableIconsIds,
						c.Resolve<Slot287IconsConfig>().EmptyIconId),
					c.Resolve<Slot204ResponseReelsModifier>()))
				.As<IProviderFactory>()
				.InstancePerLifetimeScope();
			
			// TypedParameter matches by type, so 5 is supplied to every int constructor parameter
			// of the giant icon component.
			builder.RegisterType<Slot287GiantIconComponent>()
				.WithParameter(new TypedParameter(typeof(int), 5))
				.InstancePerLifetimeScope();
			
			builder.Register(c => new Slot204DimmedIconsComponent(
					c.Resolve<Slot287IconsConfig>().RegularIconIds,
					c.Resolve<Slot204BaseRespinDetector>()))
				.InstancePerLifetimeScope();
			
			// The two strings are passed to the constructor as literals, together with the landing
			// icon ids from the icons config.
			builder.Register(c => new LandedIconComponent(
					c.Resolve<Slot287IconsConfig>().LandingIconsIds,
					"anim", "anticipation"))
				.InstancePerLifetimeScope();
			
			// Four ILandingAnimator registrations follow, each for a different engine index set
			// and icon id set. Consumers of IEnumerable<ILandingAnimator> receive all four in
			// order. A plain ILandingAnimator resolve gets only the last, the respins one.
			builder.Register(c => new BaseLandingAnimationComponent<Slot137ScatterLandingAnimator>(
					c.Resolve<Slot287CommonConfig>().RegularEngineIndexes, 
					false,
					c.Resolve<Slot287IconsConfig>().ScatterIconId))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			
			builder.Register(c => new BaseLandingAnimationComponent<BaseLandingAnimator>(
					c.Resolve<Slot287CommonConfig>().FreeSpinsEngineIndexes,
					false,
					c.Resolve<Slot287IconsConfig>().GiantScatterIconId))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			
			// The same parametric animator type is used here for cash sticky icons on the regular
			// engines. The next registration reuses it for the respins engines and the plus-spin
			// icon. Each resolve builds a new five-element int array.
			builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
					c.Resolve<Slot287CommonConfig>().RegularEngineIndexes, 
					false, 1, new [] { 1, 1, 1, 1, 1 },
					c.Resolve<Slot287IconsConfig>().CashStickyIconsIds.ToArray()))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			
			builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
					c.Resolve<Slot287Config>().Respins.RespinEngineIndexes, 
					false, 1, new [] { 1, 1, 1, 1, 1 },
					c.Resolve<Slot287Config>().Respins.PlusSpinIconId.ToArray()))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287TotalWinAnimationComponent>()
				.As<TotalWinAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287ScatterAnimationComponent>()
				.As<ScatterAnimationComponent>()
				.InstancePerLifetimeScope();

			// AsSelf alongside the base type means the free-spins animation component and
			// FreeSpinAnimationComponent resolve to one shared instance per scope.
			builder.RegisterType<Slot287FreeSpinAnimationComponent>()
				.As<FreeSpinAnimationComponent>()
				.AsSelf()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<RespinsAutoSpinAnimationComponent>()
				.As<SpinGameLogicComponentListener>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287FrameController>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287FreeSpinsPanelComponent>()
				.InstancePerLifetimeScope();

			// Here 4 is supplied to every int constructor parameter of the default reel engine
			// component.
			builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
				.WithParameter(new TypedParameter(typeof(int), 4))
				.InstancePerLifetimeScope();
			
			// The spin requestor is built by hand because two of its arguments are plain values,
			// not services: the current slot id and the common config's AnimEngineIndex.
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
					c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId,
					c.Resolve<Slot287CommonConfig>().AnimEngineIndex))
				.As<ISpinRequestor<SpinResponse>>()
				.InstancePerLifetimeScope();

			// With no lifetime given, Autofac creates a new ActionLauncher on every resolve.
			// ExternallyOwned means the container never disposes these instances, so whoever
			// resolves one owns its cleanup.
			builder.RegisterType<ActionLauncher>()
				.ExternallyOwned();
			
			builder.RegisterType<Slot287BetProvider>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287BankIconController>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287StickyIconController>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287StickyIconComponent>()
				.InstancePerLifetimeScope();

			// The processor is registered both as itself and as ISlot242StickyProcessor, so both
			// lookups share one instance per scope.
			builder.RegisterType<Slot287StickyIconProcessor>()
				.AsSelf()
				.As<ISlot242StickyProcessor>()
				.InstancePerLifetimeScope();
			
			// The Slot204 sticky component is handed out wherever Slot137StickyIconComponent is
			// requested. Its engine array holds the regular engine index followed by the anim
			// engine index.
			builder.Register(c => new Slot204StickyIconComponent(
					c.Resolve<Slot287IconsConfig>().CashStickyIconsIds,
					c.Resolve<Slot287IconsConfig>().StickyFrameIconId,
					c.Resolve<Slot287IconsConfig>().StickyCashIconId,
					c.Resolve<Slot287CommonConfig>().RegularEngineIndex,
					new[]
					{
						c.Resolve<Slot287CommonConfig>().RegularEngineIndex,
						c.Resolve<Slot287CommonConfig>().AnimEngineIndex
					}))
				.As<Slot137StickyIconComponent>()
				.InstancePerLifetimeScope();

			builder.Register(c => new Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>(
					c.Resolve<Slot287CommonConfig>().RegularEngineIndex,
					c.Resolve<ISlot204JackpotIconStates>().JackpotIconStates,
					c.Resolve<Slot204BaseRespinDetector>()))
				.InstancePerLifetimeScope();
			
			// The giant sticky component's composite detector combines three checks. The first is
			// the free-spins detector. The second is a lambda that holds while the current
			// response's ReSpinCount is above zero. The third is an InActivityEngineDetector
			// wrapping the shared base respin detector. The component is exposed as IReelsEffect
			// and as itself.
			builder.Register(c => new Slot287GiantStickyIconComponent(
					c.Resolve<Slot287IconsConfig>().LastGreenBigIconId,
					c.Resolve<Slot287CommonConfig>().RegularEngineIndex,
					c.Resolve<ISlot204JackpotIconStates>().JackpotIconStates,
					new CompositeActivityEngineDetector(
						new FreeSpinsActivityEngineDetector(),
						new FuncActivityEngineDetector((reels, cur, prev) => cur.ReSpinCount > 0),
						new InActivityEngineDetector(
							c.Resolve<Slot204BaseRespinDetector>())),
					c.Resolve<Slot287CommonConfig>().StickyPosition,
					c.Resolve<IEventAggregator>()))
				.As<IReelsEffect>()
				.AsSelf()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287GiantStickyIconController>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287SlotSwitcherDecorator>()
				.As<IActionSlotSwitcher>()
				.AsSelf()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<RespinExperienceComponent>()
				.As<ExperienceComponent>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287ProgressPanelComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287ProgressPanelController>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287IconsCashComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287GameFieldModifier>()
				.As<IGameFieldModifier>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot242IconsValueProvider>()
				.As<ICashIconsController>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287IconsDataProvider>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287RespinWinDataProvider>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot204SoundComponent>()
				.As<Slot137SoundComponent>()
				.InstancePerLifetimeScope();

			// Registering both ISlot287JackpotUpdater and self lets the jackpot controller and any
			// updater consumer share one jackpot component.
			builder.RegisterType<Slot287JackpotComponent>()
				.As<ISlot287JackpotUpdater>()
				.AsSelf()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287JackpotController>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287RespinsRestoreComponent>()
				.InstancePerLifetimeScope();

			// This container registration is separate from the ReSpinsActivityEngineDetector
			// instances created with new in the modifier and composite detectors above. Those
			// inline instances are never resolved from the container.
			builder.RegisterType<ReSpinsActivityEngineDetector>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot199RandomSlotSoundsComponent>()
				.InstancePerLifetimeScope();
			
			builder.RegisterType<WelcomeSoundComponent>()
				.InstancePerLifetimeScope();
			
			// Named workers are looked up only when a controller is resolved, not when it is
			// registered. Calling the controller registration before the worker registration
			// therefore works.
			RegisterStmControllers(builder);
			RegisterWorkers(builder);
		}

		/// <summary>
		/// The respins flow is assembled from named workers. "ReSpinsStart" passes its seven
		/// workers to the composite in the listed order, starting with the progress update and
		/// ending with sticking icons. Changing the argument order changes the order handed to
		/// CompositeSequenceWorker.
		/// </summary>
		private void RegisterWorkers(ContainerBuilder builder)
		{
			builder.Register(c => new CompositeSequenceWorker(
					c.ResolveNamed<IWorker>("Progress"),
					c.ResolveNamed<IWorker>(StartRespinPopup),
					c.ResolveNamed<IWorker>(SwitchToRespins),
					c.ResolveNamed<IWorker>("PanelShow"),
					c.ResolveNamed<IWorker>("ReSpinsBegin"),
					c.ResolveNamed<IWorker>(ShowCounter),
					c.ResolveNamed<IWorker>(StickIcons)))
				.Named<IWorker>("ReSpinsStart")
				.InstancePerLifetimeScope();
			// StickIcons appears in both the start and end sequences. Because it is a scoped
			// registration, both composites receive the same worker instance within a scope. A
			// misspelled literal name in either list fails only at resolve time, with a
			// ComponentNotRegisteredException.
			builder.Register(c => new CompositeSequenceWorker(
					c.ResolveNamed<IWorker>(ResetCounter),
					c.ResolveNamed<IWorker>(StickIcons),
					c.ResolveNamed<IWorker>(GiantAnimation),
					c.ResolveNamed<IWorker>(StickyWin),
					c.ResolveNamed<IWorker>(JackpotWin),
					c.ResolveNamed<IWorker>(EndRespinSound),
					c.ResolveNamed<IWorker>("ReSpinsFinish"),
					c.ResolveNamed<IWorker>(EndRespinPopup),
					c.ResolveNamed<IWorker>(SwitchFromRespins),
					c.ResolveNamed<IWorker>(InfoRespinPopup),
					c.ResolveNamed<IWorker>(FrameHide),
					c.ResolveNamed<IWorker>(FinishCounter),
					c.ResolveNamed<IWorker>(UnlockFooter)))
				.Named<IWorker>("ReSpinsEnd")
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287StartRespinPopupWorker>()
				.Named<IWorker>(StartRespinPopup)
				.InstancePerLifetimeScope();
			
			// These literal names must match the strings used in the composites above, because no
			// constant ties them together.
			builder.RegisterType<Slot287UpdateProgressWorker>()
				.Named<IWorker>("Progress")
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287ReSpinStartFrameWorker>()
				.Named<IWorker>("PanelShow")
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287BeginRespinsWorker>()
				.Named<IWorker>("ReSpinsBegin")
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287FinishRespinsWorker>()
				.Named<IWorker>("ReSpinsFinish")
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287EndRespinPopupWorker>()
				.Named<IWorker>(EndRespinPopup)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287ShowInfoPopupWorker>()
				.Named<IWorker>(InfoRespinPopup)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287GiantAnimationWorker>()
				.Named<IWorker>(GiantAnimation)
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287SwitchFromRespinsWorker>()
				.Named<IWorker>(SwitchFromRespins)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287SwitchToRespinsWorker>()
				.Named<IWorker>(SwitchToRespins)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287EnableCounterWorker>()
				.Named<IWorker>(ShowCounter)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287ResetCounterWorker>()
				.Named<IWorker>(ResetCounter)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287FinishCounterWorker>()
				.Named<IWorker>(FinishCounter)
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287EndRespinsSoundWorker>()
				.Named<IWorker>(EndRespinSound)
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287StickIconsWorker>()
				.Named<IWorker>(StickIcons)
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot287StickyWinWorker>()
				.Named<IWorker>(StickyWin)
				.InstancePerLifetimeScope();
			
			// Footer unlocking reuses the worker type from game 276 under this game's UnlockFooter
			// name. It is the last entry in the end sequence.
			builder.RegisterType<Slot276FooterUnlockingWorker>()
				.Named<IWorker>(UnlockFooter)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287ReSpinEndFrameWorker>()
				.Named<IWorker>(FrameHide)
				.InstancePerLifetimeScope();
			
			builder.RegisterType<Slot287JackpotWinWorker>()
				.Named<IWorker>(JackpotWin)
				.InstancePerLifetimeScope();
		}

		/// <summary>
		/// ResolvedParameter.ForNamed fills the controller's IWorker constructor parameter with the
		/// "ReSpinsStart" composite. The TypedParameter binds the controller to the
		/// StopToBeginRespins transition from "Stop" to "BeginRespins".
		/// </summary>
		private void RegisterStmControllers(ContainerBuilder builder)
		{
			builder.RegisterType<WorkerTransitionController>()
				.WithParameter(ResolvedParameter.ForNamed<IWorker>("ReSpinsStart"))
				.WithParameter(new TypedParameter(typeof(TransitionIndex),
					TransitionIndex.FromType<StopToBeginRespins<SpinResponse>>("Stop", "BeginRespins")))
				.As<ITransitionController>()
				.InstancePerLifetimeScope();
			
			// The state controller runs the "ReSpinsEnd" composite for the "EndOfRespins" state.
			// The string TypedParameter would fill every string parameter of its constructor with
			// that state name.
			builder.RegisterType<WorkerStateMachineController>()
				.WithParameter(ResolvedParameter.ForNamed<IWorker>("ReSpinsEnd"))
				.WithParameter(new TypedParameter(typeof(string), "EndOfRespins"))
				.As<IStateMachineStateController>()
				.InstancePerLifetimeScope();
		}
	}
}
