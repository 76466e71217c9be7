/*
 * Registers machine 190's slot components in an Autofac container, on top of the registrations
 * made by the multi-engine base module. Load calls the base module first and then RegisterCommon,
 * so where both register the same service, Autofac returns this module's later registration for a
 * single resolve. Every registration here is per lifetime scope, so consumers in one scope share
 * one config, one slot params object and one reels effect. The lambdas run only when their service
 * is first resolved, which lets them depend on registrations further down.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot190.Animations;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.Slot.Slot190.LandingAnimators;
using TelmeRia.Slot.Slot.Slot190.ProgressPanel;
using TelmeRia.Slot.Slot.Slot190.RespinCounter;
using TelmeRia.Slot.Slot.Slot212.Animations;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotCommon.Slot190;
using Slots.Common.StagesBase;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Wires the Slot190 config, progress panel, lock-it-link, landing, sound and effect components
    /// into the container.
    /// </summary>
    public class Slot190BuilderModule : MultiEngineComponentsBuilderModule
    {
		/// <summary>
		/// Passed to LoadCustomConfig, so a derived module can override it to load a different
		/// machine's config with this same wiring.
		/// </summary>
		protected virtual int MachineId => 190;

		protected override void Load(ContainerBuilder builder)
		{
			// Runs before RegisterCommon so this module's registrations come last and take
			// precedence for single resolves.
			base.Load(builder);
			RegisterCommon(builder);
		}

		private void RegisterCommon(ContainerBuilder builder)
		{
			// The loaded config is exposed both as itself and as IJackpotConfig; per-scope sharing
			// means every consumer reads the same loaded object.
			builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot190Config>(MachineId))
				.AsSelf()
				.As<IJackpotConfig>()
				.InstancePerLifetimeScope();

            // Depends on the detector registered below. Later registrations read
            // Params[0].ReelCount from this object, so Params must contain at least one entry.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot190SlotParams(c.Resolve<Slot190ActivityEngineDetector>())))
                .AsSelf()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // TypedParameter matches by type, so the string goes to a constructor parameter of
            // type string.
            builder.RegisterType<DustEffectComponent>()
                .WithParameter(TypedParameter.From("debris_anim"))
                .InstancePerLifetimeScope();
            // Uses the same ProgressiveIdToLevel table as the progressive state converter, so the
            // panel and converter map ids to levels identically.
            builder.Register(c => new Slot190ProgressPanelComponent(
                    c.Resolve<Slot190ProgressPanel>(),
                    Slot190Constants.ProgressiveIdToLevel))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot190DimmedIconsComponent(
                    Slot190Constants.RegularIconIds))
                .InstancePerLifetimeScope();
            // Receives the same "STACKED_ICONS" string as the feature detector and the event
            // sender below.
            builder.RegisterType<Slot190ActivityEngineDetector>()
                .WithParameter(TypedParameter.From("STACKED_ICONS"))
                .InstancePerLifetimeScope();
            // This detector is the one the slot switcher consumes; the Slot190 detector feeds the
            // slot params instead.
            builder.RegisterType<FeatureActivityEngineDetector>()
	            .WithParameter(TypedParameter.From("STACKED_ICONS"))
	            .InstancePerLifetimeScope();
            // Icon id 18 also appears in the sticky icon and multi-engine landed icon
            // registrations below.
            builder.Register(c =>
                    new MultiEngineStickyIconsDrawOrderComponent(new List<int>(), new[] {18}))
                .InstancePerLifetimeScope();
            builder.Register(c =>
                    new Slot190WildActivatorComponent(15, 0))
                .InstancePerLifetimeScope();

            // Both landing animators are registered as ILandingAnimator. Resolving
            // IEnumerable<ILandingAnimator> yields both, while a single resolve returns the later
            // scatter animator.
            builder.RegisterType<BaseSingleLandingAnimationComponent<Slot190LandingAnimator>>()
                .WithParameter(TypedParameter.From(false))
                .WithParameter(TypedParameter.From(Slot190Constants.DynamiteIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Same setup as the dynamite animator, but for scatter icons.
            builder.RegisterType<BaseSingleLandingAnimationComponent<Slot190ScatterLandingAnimator>>()
                .WithParameter(TypedParameter.From(false))
                .WithParameter(TypedParameter.From(Slot190Constants.ScatterIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            // Registered only as itself; the ReelEngineComponentBase service comes from the
            // MultiEngineReelEngineComponent registration below.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From(0))
                .InstancePerLifetimeScope();
            // The selector gets only the respin bonus fake reels from the lock-it-link config.
            builder.Register(c => new Slot190FakeReelSelector(
                    c.Resolve<Slot190Config>().LockItLinkConfig.RespinBonusGameFakeReels))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot190SlotSwitcherComponent(c.Resolve<FeatureActivityEngineDetector>()))
                .InstancePerLifetimeScope();
            // The first two sound names are the same, so both of those roles play "free_spins_bg".
            builder.Register(c => 
	            new Slot137SoundComponent(
		            "free_spins_bg",
		            "free_spins_bg",
		            "respin_background"))
	            .InstancePerLifetimeScope();

			// Type registrations like these get their constructor arguments from the container at
			// resolve time.
			builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot190RespinBackgroundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot190JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot190RespinCounterPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RectBoundleResourceManager>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190JackpotTooltipComponent>().InstancePerLifetimeScope();
			builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
			builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
			// A registration with As<T> alone is reachable only through T, not by its concrete
			// type.
			builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RespinMultiEngineGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RectLockItLinkStateController>().As<IStateController<RectLockItLinkStackItem>>().InstancePerLifetimeScope();
			// AsSelf keeps the factory resolvable by concrete type while the decorator below
			// resolves it through the interface.
			builder.RegisterType<RectStackItemAnimationControllerFactoryComponent>()
				.AsSelf()
				.As<IRectStackItemAnimationControllerFactory>()
				.InstancePerLifetimeScope();
			builder.RegisterType<RectLockItLinkStackItemComparer>().As<IEqualityComparer<RectLockItLinkStackItem>>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190RegularSpinAnimationComponent>()
				.AsSelf()
				.As<RegularSpinAnimationComponent>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot137FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190InGameBonusController>().As<InGameBonusControllerBase<Slot190BonusResult>>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190RespinCounterNameCounvention>().As<IRespinCounterNameConvention>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot212CommonScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<MultiEngineLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot190StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
			builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
			// Reads the reel count from the first params entry when resolved; an empty Params list
			// would throw here.
			builder.Register(c =>
				new RectLockItLinkItemConverter(c.Resolve<Slot190SlotParams>().Params[0].ReelCount))
				.As<IStackItemConverter<RectLockItLinkStackItem>>()
				.InstancePerLifetimeScope();

			// One of the two effects the EffectCompositor runs.
			builder.Register(c =>
					new ShakeEffectBackgroundComponent(
							20,
							750,
							5,
							"shake_slot_container"))
					.InstancePerLifetimeScope();
			// Takes the shared id-to-level table plus two event names.
			builder.Register(c =>
				new Slot190ProgressiveStateConverter(
					Slot190Constants.ProgressiveIdToLevel, 
					"COLLECT_AVG_BET_MULTIPLIER_PRIZE", 
					"START_BONUS_GAME"))
				.InstancePerLifetimeScope();
			// Watches dynamite ids followed by scatter ids in one list, using the "anim" name with
			// "anticipation" and "transition".
			builder.Register(c =>
					new LandedIconComponent(
						Slot190Constants.DynamiteIcons
							.Concat(Slot190Constants.ScatterIcons)
							.ToList(),
						"anim",
						new string[]
						{
							"anticipation",
							"transition"
						}))
					.InstancePerLifetimeScope();
			// Watches icon 18 only, with an empty name and the "win", "show" and "hide" names.
			builder.Register(c =>
					new MultiEngineLandedIconComponent(
						new List<int>
						{
							18
						},
						string.Empty,
						new string[]
						{
							"win",
							"show",
							"hide"
						}))
					.InstancePerLifetimeScope();
			// The compositor is the single IReelsEffect in each scope, shared by the progress
			// panel view, the animation decorator and the in-game processor factory. OnActivating
			// fills it when the instance is activated, once per scope.
			builder.RegisterType<EffectCompositor>()
				.WithParameter(TypedParameter.From(EffectCompositor.CompositionType.Parallel))
				.OnActivating(args =>
				{
					// Dust is added before shake; with parallel composition the two run together.
					args.Instance.Add(args.Context.Resolve<DustEffectComponent>());
					args.Instance.Add(args.Context.Resolve<ShakeEffectBackgroundComponent>());
				})
				.As<IReelsEffect>()
				.InstancePerLifetimeScope();
			// The literal 13 also appears in the progress panel's list below.
			builder.Register(c =>
					new Slot190ProgressPanelView(
						c.Resolve<IReelsEffect>(),
						13,
						12,
						c.Resolve<Slot190Config>().ProgressParticleMoveDuration))
					.InstancePerLifetimeScope();
			// Gets icon 18, the first engine's reel count and the respin engine indexes.
			builder.Register(c =>
					new Slot190StickyIconComponent(
						18,
						c.Resolve<Slot190SlotParams>().Params[0].ReelCount,
						Slot190Constants.RespinEngineIndexes.ToArray()))
					.InstancePerLifetimeScope();
			// Resolution chain: the progress panel component resolves this panel, which resolves
			// the view, which resolves the shared reels effect.
			builder.Register(c =>
					new Slot190ProgressPanel(
						c.Resolve<Slot190ProgressPanelView>(),
						new List<int>{13},
						c.Resolve<Slot190ProgressiveStateConverter>()))
					.InstancePerLifetimeScope();

            // Exposed as itself and as the minigame data provider. Both of
            // Slot190LockItLinkComponent's by-type resolves of it return this same scoped
            // instance.
            builder.Register(c =>
                    new Slot190AnimationStateControllerDecoratorComponent(
                        c.Resolve<RectBoundleResourceManager>(),
                        c.Resolve<IRectStackItemAnimationControllerFactory>(),
                        c.Resolve<IStateController<RectLockItLinkStackItem>>(),
                        c.Resolve<IEqualityComparer<RectLockItLinkStackItem>>(),
                        c.Resolve<IReelsEffect>(),
                        c.Resolve<Slot190Config>().LockItLinkConfig,
                        "lockitlink_win_small"))
                .AsSelf()
                .As<IMinigameDataProvider<IRectStackItemAnimationController>>()
                .InstancePerLifetimeScope();

            // Both durations are read from the config at resolve time: one from the lock-it-link
            // section and one from the top level.
            builder.Register(c =>
                    new Slot190InGameProcessorFactoryComponent(
                        c.Resolve<Slot190FakeReelSelector>(),
                        c.Resolve<IReelsEffect>(),
                        c.Resolve<Slot190Config>().LockItLinkConfig.WinBonusEffectOverlayDuration,
						c.Resolve<Slot190Config>().AfterBonusWinWaitDuration
					))
                .AsSelf()
                .As<IInGameProcessorFactory<
                    IRectStackItemAnimationController,
                    Slot190BonusResult>>()
                .InstancePerLifetimeScope();

            // The decorator is passed twice, once for each role the constructor asks for, and both
            // arguments are the same scoped object.
            builder.Register(c =>
                    new Slot190LockItLinkComponent(
                        c.Resolve<IStageHolder>(),
                        c.Resolve<Slot190AnimationStateControllerDecoratorComponent>(), 
                        c.Resolve<IStackItemConverter<RectLockItLinkStackItem>>(),
                        c.Resolve<Slot190AnimationStateControllerDecoratorComponent>(),
                        c.Resolve<Slot190Config>().LockItLinkConfig, 
                        c.Resolve<RectBoundleResourceManager>(), 
                        c.Resolve<Slot190SlotParams>().Params[0].ReelCount))
                .InstancePerLifetimeScope();
            // Passes one less than the regular icon count; if RegularIconIds had 12 entries, the
            // enumerator would receive 11.
            builder.Register(c =>
	            new Slot190IconEnumeratorComponent(
		            Slot190Constants.RegularIconIds.Count - 1,
		            Slot190Constants.DynamiteIcons,
		            12,
		            16))
	            .As<IconEnumeratorComponent>()
	            .InstancePerLifetimeScope();
            // Uses the shared "STACKED_ICONS" string, together with the first engine's reel and
            // line counts.
            builder.Register(c => new Slot190EventSenderComponent(
		            "STACKED_ICONS",
		            5,
                    c.Resolve<Slot190SlotParams>().Params[0].ReelCount,
                    c.Resolve<Slot190SlotParams>().Params[0].LineCount,
				    0))
			    .InstancePerLifetimeScope();
		}
	}
}
