/*
 * Wires machine 275 into the Autofac container. The base state-machine module loads first, then
 * the watermark, generic state-machine and extra-win sub-modules. After that come the per-scope
 * game components, which mix Slot275 types with types shared from machines 270, 253 and 137. A
 * single Slot275Config is loaded per lifetime scope and split into the watermark, win-line and
 * icon configs that other components depend on. Last, BuildTransition adds the transition
 * controllers, including reference entries that reuse one controller instance for several
 * state-machine transitions.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot275;
using TelmeRia.Slot.Slot.Slot275.Config;
using TelmeRia.Slot.Slot.Slot275.ExtraWinLine;
using TelmeRia.Slot.Slot.Slot275.FreeSpins;
using TelmeRia.Slot.Slot.Slot275.Jackpot;
using TelmeRia.Slot.Slot.Slot275.StateMachine;
using TelmeRia.Slot.Slot.Slot275.Transitions;
using TelmeRia.Slot.Slot.Slot275.Watermark;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Watermarks;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot275BuilderModule : DynamicGameStateMachineBuilderModule
	{
		/// <summary>
		/// This is private and is not an override. It is read only by the lambdas below, which pass
		/// 275 to SpinRequestor and to the custom config loader.
		/// </summary>
		private int MachineId => 275;

		protected override void Load(ContainerBuilder builder)
		{
			// Autofac's default resolution picks the most recent registration of a service.
			// Calling base first therefore lets the registrations below take precedence over any
			// base registration of the same service.
			base.Load(builder);
			// The watermark module is closed over Slot270WaterItem. The data provider, state
			// provider and engine controller registered further down use the same item type, so
			// their generic services match.
			builder.RegisterModule<WatermarkModule<Slot270WaterItem>>();
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();

			builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();

			// Registering this under BaseGameLogicComponent makes it the component resolved
			// whenever that base type is requested in this scope.
			builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275WheelStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
			builder.RegisterType<FooterWithTotalWinComponent<Slot253Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
			// A lambda is used because the machine id is a plain int that the container cannot
			// supply. Every other constructor argument is resolved from the context.
			builder.Register(c => new SpinRequestor(c.Resolve<ISpinFacadeProvider>(), c.Resolve<IBetManagerProvider>(), c.Resolve<IMultiplierDataProvider>(), c.Resolve<ICheatAreaProvider>(), c.Resolve<Slots.Common.StagesBase.IStageHolder>(), MachineId)).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope(); ;
			builder.RegisterType<Slot275SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

			// The config is loaded once per lifetime scope. The next three registrations project
			// its members, so within a scope they all come from that same loaded instance.
			builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot275Config>(MachineId)).InstancePerLifetimeScope();
			builder.Register(c => c.Resolve<Slot275Config>().WatermarkIconsConfig).As<IWatermarkIconsConfig>().InstancePerLifetimeScope();
			builder.Register(c => c.Resolve<Slot275Config>().WinLinesConfig).As<Slot275WinLinesConfig>().InstancePerLifetimeScope();
			builder.Register(c => c.Resolve<Slot275Config>().IconsConfig).As<Slot275IconsConfig>().InstancePerLifetimeScope();
			builder.RegisterType<Slot270ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
			builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			// This has no lifetime qualifier, so Autofac's default applies. Each resolution builds
			// a new ReelEngineComponent with the argument true, instead of sharing one per scope.
			builder.Register(c => new ReelEngineComponent(true)).As<ReelEngineComponentBase>();
			// One per-scope instance answers both as the FreeSpinAnimationComponent and as an
			// ISlotActionProvider.
			builder.RegisterType<Slot275FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().As<ISlotActionProvider>().InstancePerLifetimeScope();
			// The IReelSoundModel constructor parameter is filled from the registration keyed
			// "RegularSounds", not from the default IReelSoundModel.
			builder.RegisterType<Slot275ScatterWinLineActionProvider>().As<ISlotActionProvider<WinLineActionType>>().InstancePerLifetimeScope().WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"));
			builder.RegisterType<Slot275JackpotComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotController>().As<ISlot275JackpotController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotPanelController>().As<ISlot275JackpotPanelController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotIconsController>().As<ISlot275JackpotIconsController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotPopupController>().As<ISlot275JackpotPopupController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotSoundsController>().As<ISlot275JackpotSoundsController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275JackpotDataProvider>().As<ISlot275JackpotDataProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275PopupFacade>().As<ISlot275PopupFacade>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275FreeSpinController>().As<ISlot275FreeSpinController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275BackgroundController>().As<IAnimatedBackgroundController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275ExtraWinLineController>().As<ISlot275ExtraWinLineController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275FreeSpinsPanelController>().As<ISlot275FreeSpinsPanelController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275FreeSpinsPanelDataProvider>().As<ISlot275FreeSpinsPanelDataProvider>().InstancePerLifetimeScope();
			// Both interfaces resolve to the same per-scope data provider instance. The same holds
			// for the state provider on the next line.
			builder.RegisterType<Slot275WatermarkDataProvider>().As<IWatermarkDataProvider<Slot270WaterItem>>().As<IWatermarkInitializeStateProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275WatermarkStateProvider>().As<IWatermarkStateProvider<Slot270WaterItem>>().As<IWatermarkInitializer>().InstancePerLifetimeScope();
			// AsSelf allows the concrete engine controller to be resolved alongside the interface.
			// TypedParameter supplies the string constructor argument "frame_holder".
			builder.RegisterType<WatermarkEngineController<Slot270WaterItem>>().AsSelf().As<IWatermarkEngineController>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("frame_holder"));
			builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
			// The draw order passed in is the IconsOrderList of the icon config projected from
			// Slot275Config, so it follows whatever that config file lists.
			builder.Register(c => new DefaultIconsDrawOrderComponent(c.Resolve<Slot275IconsConfig>().IconsOrderList)).InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
			BuildTransition(builder);
		}

		/// <summary>
		/// Each registration here adds another ITransitionController to the container rather than
		/// replacing the previous one. When the service is resolved as a collection, all of them
		/// are returned.
		/// </summary>
		private void BuildTransition(ContainerBuilder builder)
		{
			builder.RegisterType<Slot275JackpotTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
			// AsSelf lets the ReferenceTransitionController lambdas resolve this concrete type.
			// Because it is per scope, they wrap the same instance that is registered as an
			// ITransitionController.
			builder.RegisterType<Slot275StopWinTransitionController>().As<ITransitionController>().AsSelf().InstancePerLifetimeScope();
			builder.RegisterType<Slot275WildLineTransitionController>().As<ITransitionController>().AsSelf().InstancePerLifetimeScope();
			// This entry delegates to the wild-line controller for the
			// ConditionalResponseTransition indexed by the state names "ExtraWinLine" and
			// "WildWinLine". The next entry does the same for "Jackpot" and "WildWinLine".
			builder.Register(c => new ReferenceTransitionController(c.Resolve<Slot275WildLineTransitionController>(), TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("ExtraWinLine", "WildWinLine"))).As<ITransitionController>().InstancePerLifetimeScope();
			builder.Register(c => new ReferenceTransitionController(c.Resolve<Slot275WildLineTransitionController>(), TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Jackpot", "WildWinLine"))).As<ITransitionController>().InstancePerLifetimeScope();
			// The stop-win controller is reused here for the ConditionalResponseTransition indexed
			// by "Jackpot" and "ExtraWinLine".
			builder.Register(c => new ReferenceTransitionController(c.Resolve<Slot275StopWinTransitionController>(), TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Jackpot", "ExtraWinLine"))).As<ITransitionController>().InstancePerLifetimeScope();
			// The start and recovery controllers are registered only as ITransitionController,
			// without AsSelf. They cannot be resolved by their concrete type, so no reference
			// entry can wrap them.
			builder.RegisterType<Slot275FreeSpinStartTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275FreeSpinRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot275FreeSpinEndTransitionController>().As<ITransitionController>().AsSelf().InstancePerLifetimeScope();
			// The end-of-free-spins controller is shared through two StopToEndFreeSpin entries,
			// reached from "ExtraWinLine" and from "Jackpot", each going to "EndOfFreeSpins".
			builder.Register(c => new ReferenceTransitionController(c.Resolve<Slot275FreeSpinEndTransitionController>(), TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("ExtraWinLine", "EndOfFreeSpins"))).As<ITransitionController>().InstancePerLifetimeScope();
			builder.Register(c => new ReferenceTransitionController(c.Resolve<Slot275FreeSpinEndTransitionController>(), TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Jackpot", "EndOfFreeSpins"))).As<ITransitionController>().InstancePerLifetimeScope();
		}
	}
}
