/*
 * Configures the Autofac container for slot machine 261 by registering the game's services,
 * controllers, components and sub-modules on top of the registrations made by the base builder
 * module. Load calls base.Load first, then a set of private helpers grouped by area (state
 * machine, progress, walking icons, network API, configuration, landing, sticky icons, scatter
 * game), and then registers the remaining services inline. Most services are created once per
 * lifetime scope and are shared by everything resolved in that scope. MachineId is the one value
 * shared across the helpers: it picks the custom config, the spin requestor's machine and the
 * scatter game controller's parameter.
 */
using Autofac;
using Autofac.Core;
using ZALVETIA.Common.UI;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Extensions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.Progress;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Shared.Slot.WalkingIcons;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot261;
using TelmeRia.Slot.Slot.Slot261.Animations;
using TelmeRia.Slot.Slot.Slot261.Anticipation;
using TelmeRia.Slot.Slot.Slot261.Conditions;
using TelmeRia.Slot.Slot.Slot261.Controllers;
using TelmeRia.Slot.Slot.Slot261.Progress;
using TelmeRia.Slot.Slot.Slot261.ScatterGame;
using TelmeRia.Slot.Slot.Slot261.SpinProgress;
using TelmeRia.Slot.Slot.Slot261.StickyIcons;
using TelmeRia.Slot.Slot.Slot261.WalkingIcons;
using TelmeRia.Slot.SlotCommon;
using ContentSystem;
using ReelsEngine;
using Slots.Common.StagesBase;
using System.Linq;
using TelmeRia.Minigame.BonusGames.SpecialIconGame;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot261BuilderModule : DynamicGameStateMachineBuilderModule
	{
		/// <summary>
		/// Progress id for the current progress. It equals the literal 0 passed to the first
		/// Slot261ProgressDataProvider in RegisterProgress.
		/// </summary>
		private const int CurrentProgressId = 0;

		/// <summary>
		/// Progress id for the global progress. It equals the literal 1 passed to the second
		/// Slot261ProgressDataProvider in RegisterProgress.
		/// </summary>
		private const int GlobalProgressId = 1;

		/// <summary>
		/// Virtual, so a derived module can reuse all of these registrations for another machine
		/// id. The config load, the spin requestor and the scatter controller all read this value.
		/// </summary>
		protected virtual int MachineId => 261;

		protected override void Load(ContainerBuilder builder)
		{
			// The base registrations go in first. When a service is registered more than once,
			// Autofac resolves the last registration as the default, so later registrations here
			// take precedence over earlier ones.
			base.Load(builder);
			RegisterStateMachine(builder);
			RegisterProgress(builder);
			RegisterWalkingIcons(builder);
			RegisterNetApi(builder);
			RegisterConfiguration(builder);
            RegisterLanding(builder);
			RegisterSticky(builder);
            RegisterScatter(builder);
			builder.RegisterModule<ExternalBonusGameMachineModule<SpinResponse>>();
			builder.RegisterModule<AnticipationModule>();
			builder.RegisterType<Slot261ClearOverlappingIconsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SpinResponseProgressByBetDataProvider<SpinResponse>>().As<IProgressByBetDataProvider>().InstancePerLifetimeScope();
			builder.RegisterType<SpinResponseStickyIconsByBetDataProvider<SpinResponse>>().As<IStickyIconsByBetDataProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot256FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
			// Each string is passed to the constructor argument at the same position, so "bg" goes
			// to argument 0, "bg_0" to argument 1, "bg_1" to argument 2 and the empty string to
			// argument 3.
			builder.RegisterType<CustomBackgroundComponent>()
				    .WithParameters(new[] { "bg", "bg_0", "bg_1", "" }.Select((string i, int index) => new PositionalParameter(index, i)))
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot261StateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
			// This is registered after the one in RegisterConfiguration, so it becomes the default
			// source for Slot261CustomConfig and ILandingIconsConfig, and it also serves
			// IAnticipationConfig. Both registrations load the config through ISlotConfigManager
			// for MachineId.
			builder.Register((IComponentContext c) => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot261CustomConfig>(MachineId)).As<Slot261CustomConfig>().As<ILandingIconsConfig>().As<IAnticipationConfig>().InstancePerLifetimeScope();
			// Exposes the anticipation calculator settings from the scoped custom config as a
			// service of their own type.
			builder.Register((IComponentContext c) => c.Resolve<Slot261CustomConfig>().AnticipationCalculatorConfig).InstancePerLifetimeScope();
			builder.RegisterType<OnePerReelCalculator>().As<IAnticipatorCalculator>().InstancePerLifetimeScope();
			// The controller gets the icon indices of the scatter icons from the graphics params,
			// so anticipation is computed against scatter symbols only.
			builder.Register((IComponentContext c) => new AnticipationController(c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList((IconDescr i) => i.IconIndex), c.Resolve<IAnticipatorCalculator>(), c.Resolve<IAnticipationProvider>()))
				.As<IAnticipationController>()
				.InstancePerLifetimeScope();
			// ForKeyed supplies the IReelSoundModel registered under the key "RegularSounds"
			// instead of the default IReelSoundModel registration.
			builder.RegisterType<Slot261AnticipatorFactory>()
				.WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
				.As<IReelAnticipatorFactory>()
				.InstancePerLifetimeScope();
			builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();
			builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			// TypedParameter matches by type, so the constructor's string argument receives
			// "wild_holder" and its int argument receives 0.
			builder.RegisterType<Slot261ReelsAreaMovementController>()
				.WithParameter(TypedParameter.From("wild_holder"))
				.WithParameter(TypedParameter.From(0))
				.As<IIconMovementController>()
				.InstancePerLifetimeScope();
			// Several state controllers are registered under IStateMachineStateController. Autofac
			// keeps all of them, so a consumer resolving the collection receives each one.
			builder.RegisterType<Slot261ScatterStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261FreeSpinStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
			// AsSelf makes the concrete type resolvable. The two ReferenceTransitionController
			// registrations below are typed on this class, and within a lifetime scope they all
			// resolve the same instance.
			builder.RegisterType<Slot261RegularStopTransitionController>()
				.WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
				.AsSelf()
				.As<ITransitionController>()
				.InstancePerLifetimeScope();
			// The transition index names the "MakeRequest" to "Stop" transition of the scatter
			// MakeRequestToStop type.
			builder.RegisterType<ReferenceTransitionController<Slot261RegularStopTransitionController>>()
				.WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")))
				.As<ITransitionController>()
				.InstancePerLifetimeScope();
			// This is the same reference registration, but for the free-spin MakeRequestToStop
			// transition.
			builder.RegisterType<ReferenceTransitionController<Slot261RegularStopTransitionController>>()
				.WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")))
				.As<ITransitionController>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot261EndFreeSpinsStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
			// Two win line action providers share this service, and both get the "RegularSounds"
			// sound model.
			builder.RegisterType<Slot261RegularWinLineActionProvider>()
				.WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
				.As<ISlotActionProvider<WinLineActionType>>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot261AutoSpinLineActionProvider>()
				.WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
				.As<ISlotActionProvider<WinLineActionType>>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot261RegularSpinToIdleTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
			builder.RegisterType<ExtraWinMessagingListenerComponent>().InstancePerLifetimeScope();
		}

		private void RegisterSticky(ContainerBuilder builder)
		{
			builder.RegisterType<ReelEngineOverlappingIconsController>().InstancePerLifetimeScope();
			// The draw order component is built with an empty first list and an array that holds
			// only the first wild icon's index. Resolving it throws if WildIcons is empty.
			builder.Register((IComponentContext c) => new StickyIconsDrawOrderComponent(Enumerable.Empty<int>().ToList(), new [] {c.Resolve<IGraphicsSlotParams>().WildIcons[0].IconIndex})).InstancePerLifetimeScope();
			builder.RegisterType<Slot261StickyIconControllerFactory>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261StickyIconsController>().InstancePerLifetimeScope();
		}

        private void RegisterLanding(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // The landing icon lists from the config are flattened and de-duplicated. For example,
            // the values [3,5] and [5,7] become [3,5,7], in order of first appearance. The
            // component also gets "anim" and the four listed animation names.
            builder.Register((IComponentContext c) => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(kvp => kvp.Value).Distinct().ToList(), "anim", new[] { "anticipation", "transition", "transition_out", "idle" })).InstancePerLifetimeScope();
        }

        private void RegisterConfiguration(ContainerBuilder builder)
		{
			builder.RegisterType<Slot261GraphicsSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			// Loads the custom config for MachineId. The later registration in Load overrides this
			// one as the default.
			builder.Register((IComponentContext c) => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot261CustomConfig>(MachineId)).AsSelf()
				.As<ILandingIconsConfig>()
				.InstancePerLifetimeScope();
		}

		private void RegisterNetApi(ContainerBuilder builder)
		{
			// Incoming spin responses pass through ReverseDynamicIconModifier before the game uses
			// them.
			builder.RegisterType<ReverseDynamicIconModifier<SpinResponse>>().As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();
			builder.RegisterType<NullMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();
			// The requestor is built by hand so that MachineId, which is not a container service,
			// can be passed alongside the resolved dependencies. It uses the response modifier
			// registered above.
			builder.Register((IComponentContext c) => 
				new ModifiableSpinRequestor(
					c.Resolve<ISpinFacadeProvider>(), 
					c.Resolve<IBetManagerProvider>(), 
					c.Resolve<IMultiplierDataProvider>(), 
					c.Resolve<ICheatAreaProvider>(), 
					MachineId, 
					c.Resolve<IResponseModifier<SpinResponse>>(), 
					c.Resolve<IStageHolder>()))
				.As<ISpinRequestor<SpinResponse>>()
				.InstancePerLifetimeScope();
		}

		private void RegisterStateMachine(ContainerBuilder builder)
		{
			// Adds the generic state machine and the extra-win state behaviors, both typed on
			// SpinResponse.
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
			builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();
		}

		private void RegisterProgress(ContainerBuilder builder)
		{
			builder.RegisterType<Slot261ProgressFacade>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261SpinProgressPanelController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261SpinProgressController>().InstancePerLifetimeScope();
			// InstancePerDependency is needed here. Each Resolve below must create a new provider
			// with its own id. With scope sharing, the second Resolve would return the first
			// instance and its id parameter would have no effect.
			builder.RegisterType<Slot261ProgressDataProvider>().InstancePerDependency();
			builder.RegisterType<Slot261CurrentProgressController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261GlobalProgressController>().InstancePerLifetimeScope();
			// The controller receives the current and global progress controllers plus two
			// separate data providers, built with ids 0 and 1.
			builder.Register((IComponentContext c) => new Slot261ProgressController(c.Resolve<Slot261CurrentProgressController>(), c.Resolve<Slot261GlobalProgressController>(), c.Resolve<Slot261ProgressDataProvider>(TypedParameter.From(0)), c.Resolve<Slot261ProgressDataProvider>(TypedParameter.From(1)))).InstancePerLifetimeScope();
			builder.RegisterType<Slot261ProgressComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261SpinProgressComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261FreeSpinsProgressComponent>().InstancePerLifetimeScope();
		}

		private void RegisterWalkingIcons(ContainerBuilder builder)
		{
			builder.RegisterModule<WalkingIconsModule<SpinResponse>>();
			// The random provider uses the first wild icon (First throws if there are none), the
			// reel count and the line count.
			builder.Register((IComponentContext c) => new Slot261RandomWalkingIconsDataProvider(c.Resolve<IGraphicsSlotParams>().WildIcons.First().IconIndex, c.Resolve<IGraphicsSlotParams>().ReelCount, c.Resolve<IGraphicsSlotParams>().LineCount)).InstancePerLifetimeScope();
			// This provider reads walking icon data from spin responses and gets the indices of
			// every wild icon.
			builder.Register((IComponentContext c) => new SpinResponseWalkingIconsDataProvider(c.Resolve<IResponseProvider<SpinResponse>>(), c.Resolve<IGraphicsSlotParams>().WildIcons.ToConvertedList((IconDescr i) => i.IconIndex)))
				.InstancePerLifetimeScope();
			// Only the decorator is exposed as IWalkingIconsDataProvider. The two providers above
			// can be resolved only by their concrete types.
			builder.RegisterType<Slot261WalkingIconDataProviderDecorator>().As<IWalkingIconsDataProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot261WalkingIconsController>().InstancePerLifetimeScope();
			// The concrete controller is registered only as itself, so anything that asks for
			// IWalkingIconsController gets this footer-blocking wrapper around it.
			builder.Register((IComponentContext c) => new Slot261BlockFooterDecorator(c.Resolve<Slot261WalkingIconsController>(), c.Resolve<ISpinStopFooter>()))
				.As<IWalkingIconsController>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot261WalkingIconsComponent>().InstancePerLifetimeScope();
		}

        private void RegisterScatter(ContainerBuilder builder) {
	        builder.RegisterType<Slot261ScatterGameDataProvider>().AsSelf().InstancePerLifetimeScope();
	        // MachineId is matched to the controller's int constructor argument by type.
	        builder.RegisterType<Slot261ScatterGameController>()
		        .WithParameter(TypedParameter.From(MachineId))
		        .InstancePerLifetimeScope();
        }
	}
}
