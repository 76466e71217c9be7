/*
 * Wires a slot machine into the Autofac container: it loads shared and game-specific modules, then
 * maps concrete components, configs, transition controllers and processors onto the services other
 * parts resolve. Load runs the base module first and then registers everything in one pass,
 * handing the transition controllers and the fallen-icon processors to two private helpers. Where
 * the same service is registered more than once, Autofac gives a plain Resolve the last
 * registration and gives an IEnumerable of that service every registration in order, so the order
 * of registrations decides which component wins. Nearly every registration is per lifetime scope,
 * so components resolved within one scope share one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsLogic.RisingCash;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.TransitionControllers;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.BootstrapperModules.Jackpot;
using TelmeRia.Shared.BootstrapperModules.Paytable;
using TelmeRia.Shared.BootstrapperModules.SpinToStop;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.GameModifiers;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Actions.Remap;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators.ReelDeceleration;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.EventSenders;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot245.Footer;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors;
using TelmeRia.Slot.Slot.Slot245.LockItLink;
using TelmeRia.Slot.Slot.Slot245.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot245.Transitions;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot261;
using TelmeRia.Slot.Slot.Slot261.Animations;
using TelmeRia.Slot.Slot.Slot261.Controllers;
using TelmeRia.Slot.Slot.Slot288.Animations;
using TelmeRia.Slot.Slot.Slot288.Animations.Worker;
using TelmeRia.Slot.Slot.Slot288.Conditions;
using TelmeRia.Slot.Slot.Slot288.Config;
using TelmeRia.Slot.Slot.Slot288.Config.Anticipation;
using TelmeRia.Slot.Slot.Slot288.Config.Reel;
using TelmeRia.Slot.Slot.Slot288.Sound;
using TelmeRia.Slot.Slot.Slot288.StateMachine;
using TelmeRia.Slot.Slot.Slot288.Wheel;
using Monosyne;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.StagesBase.Impl;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    /// <summary>
    /// Extends the multi-engine builder module, whose registrations come first because Load calls
    /// the base before adding its own, so any service registered again here replaces the base
    /// default for a plain Resolve.
    /// </summary>
    public class Slot288BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Same string names the stop worker at registration and is asked for by the three worker
        /// transition controllers; if the two uses stopped matching, those controllers could no
        /// longer resolve the worker.
        /// </summary>
        private const string SlotStop = "SlotStop";
        
        /// <summary>
        /// Passed both to LoadCustomConfig, which picks the config files, and to the spin
        /// requestor, so the two stay tied to one machine number.
        /// </summary>
        private int MachineId => 288;
		
		protected override void Load(ContainerBuilder builder)
		{
			// Must come first so registrations below are the later ones and win any plain Resolve
			// of a service the base module also registers.
			base.Load(builder);
			
			// Sub-modules are loaded at this point, so their registrations sit before the ones
			// below; a service they register and that is registered again later in this method
			// resolves to the later one.
			builder.RegisterModule<SlotEnvironmentModule>();
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
			builder.RegisterModule<StateMachineExtraWinPopupModule>();
			
			builder.RegisterModule<Slot288ExpandedIconsModule>();
            
            builder.RegisterModule<Slot288AnticipationModule>();
            builder.RegisterModule<Slot288FreeSpinPopupModule>();
            builder.RegisterModule<Slot288FreeSpinsLogicModule>();
            builder.RegisterModule<Slot288ReSpinsLogicModule>();
            builder.RegisterModule<Slot288WheelModule>();
            builder.RegisterModule<PaytableModule>();
			
			// The four behaviours below share the IStateMachineBehavior service; Autofac keeps
			// each one, so IEnumerable<IStateMachineBehavior> yields them in this order, while a
			// plain Resolve returns only the last.
			builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
				
			builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
				
			builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>()
				.As<IStateMachineBehavior>()
				.InstancePerLifetimeScope();
            
            builder.RegisterType<Slot288GameStateMachineBehaviour<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            
            // Registered only under its own type; the decorator below is the one exposed as
            // IAnticipatorActivatorProvider.
            builder.RegisterType<MultiEngineAnticipatorActivatorComponent>().
                InstancePerLifetimeScope();
            // Exposed both as the provider interface and as itself, so within one scope both
            // lookups return the same object.
            builder.RegisterType<AnticipatorActivatorDecoratorComponent>()
                .As<IAnticipatorActivatorProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<ReSpinsRecoveryEventSenderComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<ReSpinsEndEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReSpinsStartEventSenderComponent>()
                .InstancePerLifetimeScope();
            
            
            
            // The delegate runs on first resolve in each scope, so the custom config is loaded
            // once per scope and shared by every service listed. The same services are registered
            // again further down from a plain Slot245Config load; being later, that one wins for
            // Slot245Config and these interfaces, while resolving Slot288CustomConfig by its own
            // type still returns this instance.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
                    .LoadCustomConfig<Slot288CustomConfig>(MachineId))
                .As<Slot245Config>()
                .As<ICashIconConfig>()
                .As<ISlotSwitchEngineConfig>()
                .As<ISlot245FallenIconsConfig>()
                .As<IJackpotMappingConfig>()
                .As<ILandingIconsConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Each sub-config below is read off the scope's single Slot288CustomConfig, so the
            // loaded file is not read again. The two calculator configs share a type and are told
            // apart only by their names.
            builder.Register(c => c.Resolve<Slot288CustomConfig>().FreeSpinsAnticipationCalculatorConfig)
                .Named<AnticipationCalculatorConfig>("FreeSpinsAnticipationCalculatorConfig")
                .InstancePerLifetimeScope();
                
            builder.Register(c => c.Resolve<Slot288CustomConfig>().ReSpinsAnticipationCalculatorConfig)
                .Named<AnticipationCalculatorConfig>("ReSpinsAnticipationCalculatorConfig")
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<Slot288CustomConfig>().ReelConfig)
                .As<ISlot288ReelConfig>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<Slot288CustomConfig>().FreeSpinsLogicConfig)
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<Slot288CustomConfig>().RespinsLogicConfig)
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.Register(c => c.Resolve<Slot288CustomConfig>().Anticipation)
                .As<IAnticipationConfig>()
                .InstancePerLifetimeScope();
            
            // Both registrars share IConditionRegistrar; an IEnumerable of it yields the Slot288
            // one before the Slot245 one, and a plain Resolve returns only the Slot245 one.
            builder.RegisterType<Slot288ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();
            
            // Called in the middle of Load; the delegates inside run only at resolve time, so the
            // registrations they resolve may be added after this point.
            RegisterTransitionControllers(builder);
            RegisterProcessors(builder);
            
            // Callers of ISpinRequestor get the modifiable decorator, never the inner multi-engine
            // requestor, so every spin response can pass through the IResponseModifier registered
            // just below.
            builder.Register(c =>
                {
                    var requestor = new MultiEngineSpinRequestor(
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
                        -1);

                    // The same IResponseProvider is handed to both the inner requestor and the
                    // decorator, so within one scope both see one response holder.
                    return new ModifiableDecoratorSpinRequestor(requestor, c.Resolve<IResponseModifier<SpinResponse>>(),
                        c.Resolve<IResponseProvider<SpinResponse>>());
                })
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();
            
            // Registered after the requestor delegate, which works because that delegate only
            // resolves the modifier when the requestor is first asked for.
            builder.RegisterType<Slot288ResponseModifier>()
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();

            // One instance per scope serves both interfaces, so the end and recovery transition
            // controllers below work on the same popup controller.
            builder.RegisterType<Slot245EventReSpinsPopupController>()
                .As<IReSpinsPopupController>()
                .As<IReSpinsRecoveryController>()
                .InstancePerLifetimeScope();
            
            // This later registration makes Slot245Config and the five interfaces resolve to a
            // plain Slot245Config load, overriding the custom config registered above for those
            // services.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
                    .LoadCustomConfig<Slot245Config>(MachineId))
                .As<ICashIconConfig>()
                .As<ISlotSwitchEngineConfig>()
                .As<ISlot245FallenIconsConfig>()
                .As<IJackpotMappingConfig>()
                .As<ILandingIconsConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder
                .RegisterType<FreeDoubleXpStmComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245SlotSwitcherController>()
                .As<ISlotSwitcherController>()
                .InstancePerLifetimeScope();
            
            // Exposed as itself and as the cash icons controller, so the CashIconsComponent below,
            // which resolves it by its own type, shares the instance with controller consumers in
            // the scope.
            builder.Register(c => new Slot178IconsValueProvider(19))
                .AsSelf()
                .As<ICashIconsController<CashIconItem>>()
                .InstancePerLifetimeScope();
            
            // CashIconIds is read from whichever Slot245Config wins resolution, which is the
            // later, plain registration.
            builder.Register(c => new CashIconsComponent<Slot178IconsValueProvider>(
                    c.Resolve<Slot178IconsValueProvider>(),
                    c.Resolve<Slot245Config>().CashIconIds))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                .As<LineRendererComponent>()
                .InstancePerLifetimeScope();
            
            // OnActivated runs after construction and before the instance is handed out, so
            // PostConstruction always runs first; the cast requires Slot245SlotParams to be a
            // MultiEngineSlotParams, otherwise activation throws InvalidCastException.
            builder.RegisterType<Slot245SlotParams>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => ((MultiEngineSlotParams)h.Instance).PostConstruction());
            
            builder.RegisterType<Slot137FooterComponent<Slot245Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245ReSpinCollapsingWinAmountComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot245GameStateMachineComponent<SpinResponse>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            
            
            
            
            // EmptyIconId and RegularEngineIndex both come from the resolved Slot245Config, so
            // they follow the later registration.
            builder.Register(c => new Slot218MultiEngineIconEnumeratorComponent(
                    new Range(2, 12),
                    c.Resolve<Slot245Config>().EmptyIconId,
                    c.Resolve<Slot245Config>().RegularEngineIndex))
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            
            // Registered only under its own concrete type, so it is reachable only by asking for
            // that type.
            builder.Register(c => new Slot218MultiEngineDefaultReelEngineComponent(0))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot288FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot178FreeSpinsBgComponent>()
                .InstancePerLifetimeScope();

            // The four background names are passed as literals, so they must match what the
            // component looks for in the scene.
            builder.Register(c => new Slot288CustomBackgroundComponent(
                    c.Resolve<IGameStateMachine>(),
                    "bg_top", "bg_0", "bg_1", "bg_2"))
                .As<CustomBackgroundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245RespinCounverNameConvention>()
                .As<ISlot137RespinCounterNameConvention>()
                .InstancePerLifetimeScope();

            // A named parameter matches the constructor argument by its name, so renaming
            // updateDelay in the constructor stops this value from being supplied.
            builder.RegisterType<Slot245RespinCounterPanelComponent>()
                .WithParameter("updateDelay", 500)
                .InstancePerLifetimeScope();


            // The collection initializer appends 1 after copying the egg ids, so if AllEggsIconIds
            // were {5, 6} the list would be {5, 6, 1}; the second list is empty.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(
                new List<int>(Slot218Constants.AllEggsIconIds) { 1 },
                Array.Empty<int>()))
                    .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot137RespinSoundsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot124IconOperationsComponent>()
                .As<IIconOperationsComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245ActionsHelper>()
                .As<ISlotActionsHelper>()
                .InstancePerLifetimeScope();
            
            // Three services map to one instance per scope, so the fallen icons controller and
            // jackpot prize processor see the same jackpot data through either interface.
            builder.RegisterType<Slot245JackpotDataProvider>()
                .As<IJackpotDataProvider>()
                .As<ISlot245JackpotMultiplierDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245JackpotComponent>()
                .InstancePerLifetimeScope();

            // The jackpot prize processor further down resolves this same panel from the scope.
            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>()
                .As<IJackpotPanel<Slot221JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot288SoundComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();
            
            
            // Flattens every value list of LandingIcons into one list, in the dictionary's
            // enumeration order; with ReSpinTrigger {a, b} and Scatter {c} it would give {a, b,
            // c}.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<ILandingIconsConfig>()
                        .LandingIcons.Select(i => i.Value).SelectMany(i => i).ToList(),
                    "anim", "highlight", "anticipation"))
                .InstancePerLifetimeScope();

            // Both landing animators below share ILandingAnimator, so a plain Resolve returns the
            // parametric one, while an IEnumerable yields both; each is given only one type's
            // icons, ReSpinTrigger here and Scatter next.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(
                    c.Resolve<Slot245Config>().RegularEngineIndex.GetArray(),
                    false,
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.ReSpinTrigger].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    new [] {0}, false,3, new []{1, 1, 1, 1, 1},
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Scatter].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // Registered under its own type only, after both landing animators it may take from
            // the scope.
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();
            
            // Built by hand and registered under its own type; the three transition controllers
            // that resolve it in one scope share this instance with its movement controller,
            // processor and lock-it-link controller.
            builder.Register(c => new Slot245FallenIconsController(
                    c.Resolve<IIconMovementController>(),
                    c.Resolve<Slot245FallenIconsProcessor>(),
                    c.Resolve<Slot245LockItLinkController>(),
                    c.Resolve<IFooterFreeSpinsTotalWinController>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    c.Resolve<IJackpotDataProvider>(),
                    c.Resolve<ISlot245JackpotMultiplierDataProvider>(),
                    c.Resolve<Slot245Config>().EmptyIconId))
                .InstancePerLifetimeScope();
            
            // buttonId is matched by constructor argument name, as with updateDelay above.
            builder.RegisterType<InfoTooltipComponent>()
                .WithParameter("buttonId", "info_button")
                .InstancePerLifetimeScope();
            
            // Takes both the single and the multi reel engine, plus the holder name as a literal,
            // and exposes itself only as IIconMovementController.
            builder.Register(c => new Slot245ReelsAreaIconMovementController(
                    c.Resolve<IFramePulse>(),
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<ISlotSwitchEngineConfig>(), 
                    "tetris_holder",
                    c.Resolve<Slot245Config>().EmptyIconId))
                .As<IIconMovementController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245FallenIconsFactory>()
                .InstancePerLifetimeScope();
            
            // The three processors below are each built with the prize type that
            // FallenIconsPrizeTypes holds for one FallenIconType, MoneyFall, JackpotFall or Empty,
            // and all share IFallenIconPrizeProcessor, so an IEnumerable of it yields them in that
            // order.
            builder.RegisterType<FallenIconPrizeProcessorProvider>()
                .As<IFallenIconPrizeProcessorProvider>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new Slot245FallenIconPrizeProcessor(
                    c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.MoneyFall],
                    c.Resolve<IFramePulse>(),
                    c.Resolve<ISpinStopFooter>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IFooterFreeSpinsTotalWinController>()))
                .As<IFallenIconPrizeProcessor>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new Slot245FallenIconJackpotPrizeProcessor(
                    c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.JackpotFall],
                    c.Resolve<IFramePulse>(),
                    c.Resolve<ISpinStopFooter>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<IJackpotDataProvider>(),
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IFooterFreeSpinsTotalWinController>(),
                    c.Resolve<IJackpotPanel<Slot221JackpotPanelItem>>()))
                .As<IFallenIconPrizeProcessor>()
                .InstancePerLifetimeScope();
            
            // The Empty entry gets a processor that takes nothing but its prize type.
            builder.Register(c => new NullFallenIconPrizeProcessor(
                    c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.Empty]))
                .As<IFallenIconPrizeProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245FallenIconsProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245LockItLinkController>()
                .InstancePerLifetimeScope();
            
            // Sounds come from the registration keyed FreeSpinsSounds; the string key must match
            // it exactly.
            builder.Register(c => new Slot245WinLinesActionProvider(
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<ILineModelProvider>(),
                    c.Resolve<IReelsLinesObject>(),
                    c.Resolve<IMultiGameConfig>(),
                    c.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds"),
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<Slot245Config>().RegularEngineIndex))
                .InstancePerLifetimeScope();
            
            // Exposed as a spin listener, so it is reached through that base type rather than its
            // own.
            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
        }
        
        /// <summary>
        /// Besides transition controllers this also registers the spin animations, the stop action
        /// provider and worker, and the win-line action providers, since the controllers resolve
        /// them by key or name.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // The action provider keyed SpinType.FreeSpin is the free-spin animation component
            // registered below under that key.
            builder.Register(c => new Slot245RespinProcessTransitionController(
                    c.Resolve<Slot245FallenIconsController>(),
                    c.Resolve<IStageHolder>(),
                    c.ResolveKeyed<ISlotActionProvider>(SpinType.FreeSpin)))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            // End and recovery controllers resolve the popup controller through different
            // interfaces, and both resolve to the one Slot245EventReSpinsPopupController in the
            // scope.
            builder.Register(c => new Slot245EndReSpinsTransitionController(
                    c.Resolve<ISlotSwitcherController>(),
                    c.Resolve<IReSpinsPopupController>(),
                    c.Resolve<Slot245FallenIconsController>(),
                    c.Resolve<IStageHolder>()))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new Slot245RespinsRecoveryTransitionController(
                    c.Resolve<IReSpinsRecoveryController>(),
                    c.Resolve<ISlotSwitcherController>(),
                    c.Resolve<Slot245FallenIconsController>(),
                    c.Resolve<IStageHolder>()))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot218RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            // Keyed to SpinType.Regular so that the stop worker can pick it by key. The int
            // parameter goes to the first constructor argument of type int that Autofac matches.
            builder.RegisterType<Slot288SlotStopActionProvider>()
                .Keyed<ISlotActionProvider>(SpinType.Regular)
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .WithParameter(TypedParameter.From(3000));
            
            // One instance per scope serves both as the free-spin animation component and as the
            // FreeSpin-keyed action provider.
            builder.RegisterType<Slot218MultiEngineRespinFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .Keyed<ISlotActionProvider>(SpinType.FreeSpin)
                .InstancePerLifetimeScope();
            
            // The three win-line providers share one service, so an IEnumerable of it yields them
            // in this order.
            builder.RegisterType<Slot288RegularLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();
            
            // ForKeyed here and ForNamed on its neighbours reach the same registration, since in
            // Autofac a name is a key of type string.
            builder.RegisterType<Slot261AutoSpinLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"));
            
            builder.RegisterType<Slot261RegularSpinToIdleTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot288ScatterLineActionProvider>()
                .As<ISlotActionProvider<WinLineActionType>>()
                .WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot256StopToScatterController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            
            // This worker is registered by name, not by type, so that only the transition
            // controllers that ask for the SlotStop name receive it. It takes the action provider
            // keyed to SpinType.Regular.
            builder.RegisterType<Slot288SlotStopWorker>()
                .Named<IWorker>(SlotStop)
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForKeyed<ISlotActionProvider>(SpinType.Regular));
            
            // Each of the three controllers pairs the one SlotStop worker with a different
            // transition, from MakeRequest to Stop of the regular, scatter and free-spin kinds; as
            // the worker is per scope, all three share one instance.
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex
                    .FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop")));
            
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop")));
            
            builder.RegisterType<WorkerTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SlotStop))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop")));
        }
        
        /// <summary>
        /// The iteration processors are registered under their own types so the composite below can
        /// resolve each by concrete type.
        /// </summary>
        private void RegisterProcessors(ContainerBuilder builder)
        {
            builder.RegisterType<Slot245ShowFallenIconsPanelProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245HideFallenIconsPanelProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245SyncFallenIconsProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245ApplyWinMultiplierProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245CollectSingleFallenIconPrizeProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245LockItLinkPrizeProcessor>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245RemoveFallenIconsLineProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245PlayFallSoundProcessor>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot245MoveFallenIconsProcessor>()
                .InstancePerLifetimeScope();
            
            // The composite takes the processors in this array order, the wheel processor between
            // hiding the panel and removing the line. With no lifetime set, Autofac builds a new
            // composite on every resolve, while the processors inside are still one per scope.
            builder.Register(c => new Slot245FallenIconsCompositeIterationProcessor(
                    new ISlot245FallenIconsIterationProcessor[]
                    {
                        c.Resolve<Slot245SyncFallenIconsProcessor>(),
                        c.Resolve<Slot245ShowFallenIconsPanelProcessor>(),
                        c.Resolve<Slot245ApplyWinMultiplierProcessor>(),
                        c.Resolve<Slot245CollectSingleFallenIconPrizeProcessor>(),
                        c.Resolve<Slot245HideFallenIconsPanelProcessor>(),
                        c.Resolve<Slot288WheelIterationProcessor>(),
                        c.Resolve<Slot245RemoveFallenIconsLineProcessor>(),
                        c.Resolve<Slot245PlayFallSoundProcessor>(),
                        c.Resolve<Slot245MoveFallenIconsProcessor>()
                    }))
                .As<ISlot245FallenIconsIterationProcessor>();
        }
    }
}
