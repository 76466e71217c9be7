/*
 * Configures the Autofac container for machine 245 on top of the multi-engine base module. The one
 * config object, loaded for MachineId, is exposed under several config interfaces, and most
 * registrations read their settings from it. Four transition controllers drive the respin flow,
 * and all of them share one scoped fallen-icons controller, which itself pulls in the fallen-icons
 * processor, the lock-it-link controller and the jackpot provider. Every type registered directly
 * here lives per lifetime scope except the composite iteration processor. Lambdas run only at
 * resolve time, so registration order matters only where one service is registered more than once.
 */
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine.Behaviors;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot189.Animations;
using TelmeRia.Slot.Slot.Slot197.Respins;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.Animations;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot245.FallenIcons;
using TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors;
using TelmeRia.Slot.Slot.Slot245.Footer;
using TelmeRia.Slot.Slot.Slot245.LockItLink;
using TelmeRia.Slot.Slot.Slot245.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot245.Transitions;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using MinigameEngine;
using Monosyne;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Registrations only; the class holds no state beyond the constant machine id that keys the
    /// custom config load and the spin requestor.
    /// </summary>
    public class Slot245BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Expression-bodied constant, so the config load and the spin requestor always receive
        /// 245.
        /// </summary>
        private int MachineId => 245;

        protected override void Load(ContainerBuilder builder)
        {
            // The base module registers first, so for any service it also registers, the
            // registrations below win on a single Resolve, because Autofac returns the last
            // registration.
            base.Load(builder);
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            // The three IStateMachineBehavior registrations here add to any others, and a consumer
            // resolving a collection of that service receives all of them in registration order.
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // Supplies the IMultiplierDataProvider argument that the spin requestor lambda below
            // resolves.
            builder.RegisterType<NullMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();

            RegisterTransitionControllers(builder);
            RegisterProcessors(builder);
            // Built by hand because the last two constructor arguments are plain integers:
            // MachineId and -1, passed as given.
            builder.Register(c =>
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
                    MachineId,
                    -1)
            ).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();

            // A single registration exposed as two services, so within one scope the popup
            // controller used by the begin and end transitions is the same object as the recovery
            // controller used by the recovery transition.
            builder.RegisterType<Slot245EventReSpinsPopupController>()
                .As<IReSpinsPopupController>()
                .As<IReSpinsRecoveryController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245FallenIconsProvider>().As<IFallenIconsProvider>().InstancePerLifetimeScope();
            // The config's FallenIconsStateIds values are flattened, de-duplicated and listed when
            // the provider is first resolved in a scope; for example, values [1,2] and [2,3] give
            // [1,2,3].
            builder.Register(c =>
                new Slot245FallenIconsStartAnimationProvider(
                    c.Resolve<IReelEngine>(),
                    c.Resolve<IFallenIconsProvider>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<Slot245Config>()
                        .FallenIconsStateIds.SelectMany(i => i.Value)
                        .Distinct()
                        .ToList(),
                    c.Resolve<IStageHolder>()
                )
            ).InstancePerLifetimeScope();

            // One lambda registration with six services, so within a scope every one of these
            // config interfaces and Slot245Config itself resolve to the same loaded instance; the
            // loader runs once per scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot245Config>(MachineId))
               .AsSelf()
               .As<ICashIconConfig>()
               .As<ISlotSwitchEngineConfig>()
               .As<ISlot245FallenIconsConfig>()
               .As<IJackpotMappingConfig>()
               .As<ILandingIconsConfig>()
               .InstancePerLifetimeScope();

            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245SlotSwitcherController>()
                .As<ISlotSwitcherController>()
                .InstancePerLifetimeScope();
            // Registered as itself and as the cash-icons controller, so the component below shares
            // the controller's instance within a scope.
            builder.Register(ctx => new Slot178IconsValueProvider(19))
                .AsSelf()
                .As<ICashIconsController<CashIconItem>>()
                .InstancePerLifetimeScope();
            // Pairs that shared value provider with the CashIconIds list from the scoped config.
            builder.Register(c => new CashIconsComponent<Slot178IconsValueProvider>(
                c.Resolve<Slot178IconsValueProvider>(),
                c.Resolve<Slot245Config>().CashIconIds
            )).InstancePerLifetimeScope();

            builder.RegisterType<Slot245ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();

            // OnActivated calls PostConstruction on each new instance after its constructor runs
            // and before it is handed to the component resolving it.
            builder.RegisterType<Slot245SlotParams>().As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope()
                .OnActivated(h => h.Instance.PostConstruction());

            builder.RegisterType<Slot137FooterComponent<Slot245Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245ReSpinCollapsingWinAmountComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245GameStateMachineComponent<SpinResponse>>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // The range literal and two config values are passed into the constructor when the
            // component is resolved.
            builder.Register(c => new Slot218MultiEngineIconEnumeratorComponent(
                new Range(2, 12),
                c.Resolve<Slot245Config>().EmptyIconId,
                c.Resolve<Slot245Config>().RegularEngineIndex
            )).As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.Register(c => new Slot218MultiEngineDefaultReelEngineComponent(0))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot218FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot178FreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.Register(c => new Slot197CustomBackgroundComponent("bg_top", "bg_0", "bg_1", "bg_2"))
                .As<CustomBackgroundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245RespinCounverNameConvention>().As<ISlot137RespinCounterNameConvention>().InstancePerLifetimeScope();
            // WithParameter matches the constructor parameter by name, so renaming that parameter
            // makes Autofac try to resolve the int from the container instead, and activation
            // fails.
            builder.RegisterType<Slot245RespinCounterPanelComponent>()
                .WithParameter("updateDelay", 500).InstancePerLifetimeScope();

            // The list constructor copies Slot218Constants.AllEggsIconIds and then appends 1, so
            // the shared constants are not modified; the second argument is an empty array.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(
                new List<int>(Slot218Constants.AllEggsIconIds) { 1 },
                new int[] { }
            )).InstancePerLifetimeScope();

            builder.RegisterType<Slot137RespinSoundsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot124IconOperationsComponent>()
                .As<IIconOperationsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245ActionsHelper>()
                .As<ISlotActionsHelper>()
                .InstancePerLifetimeScope();

            // Gets the scoped icon-operations component and actions helper registered just above,
            // plus a one-element list holding 12.
            builder.Register(c => new Slot124OrdinaryNudgingComponent(
                c.Resolve<IIconOperationsComponent>(),
                c.Resolve<ISlotActionsHelper>(),
                new List<int> { 12 }
            )).InstancePerLifetimeScope();

            // One registration under three services, so the fallen-icons controller's jackpot
            // provider and multiplier provider arguments are the same instance within a scope.
            builder.RegisterType<Slot245JackpotDataProvider>()
                .As<IJackpotDataProvider>()
                .As<ISlot245JackpotMultiplierDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot245JackpotComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<JackpotPanel<Slot221JackpotPanelItem>>()
                .As<IJackpotPanel<Slot221JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

            // Flattens every LandingIcons entry into a distinct list, so an icon listed under
            // several landing types appears once.
            builder.Register(c =>
                new LandedIconComponent(
                    c.Resolve<ILandingIconsConfig>().LandingIcons.SelectMany(i => i.Value).Distinct().ToList(),
                    "anim",
                    new[] { "anticipation" }
            )).InstancePerLifetimeScope();

            // This and the next two registrations all add an ILandingAnimator, each built from the
            // icons under its own LandingIconType key. A collection resolve returns them in this
            // order: Cross, EagerEggs, NiceEggs. A single resolve returns only the NiceEggs one.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(
                c.Resolve<Slot245Config>().RegularEngineIndex.GetArray(),
                false,
                c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Cross].ToArray()
            )).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c => new BaseLandingAnimationComponent<Slot218EggsConditionalLandingAnimator>(
                c.Resolve<Slot245Config>().RegularEngineIndex.GetArray(),
                false,
                c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.EagerEggs].ToArray()
            )).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c => new BaseLandingAnimationComponent<Slot218EggsConditionalLandingAnimator>(
                c.Resolve<Slot245Config>().RegularEngineIndex.GetArray(),
                false,
                c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.NiceEggs].ToArray()
            )).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // IList<ILandingAnimator> is filled by Autofac's implicit collection support with all
            // three animators above, in registration order, so reordering those registrations
            // changes the list this component receives.
            builder.Register(c => new Slot189ScatterAnimationComponent(
                c.Resolve<IList<ILandingAnimator>>(),
                c.Resolve<Slot245Config>().RegularEngineIndex
            )).As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // Registered as its base type and under the SpinType.Regular key; within a scope both
            // resolve to one instance, and the begin-respins transition takes the keyed one.
            builder.RegisterType<Slot218RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .Keyed<ISlotActionProvider>(SpinType.Regular)
                .InstancePerLifetimeScope();
            // This is keyed as SpinType.ReSpin for the respin process transition. Both keys must
            // stay registered, or ResolveKeyed throws when the transition controllers are built.
            builder.RegisterType<Slot218MultiEngineRespinFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .Keyed<ISlotActionProvider>(SpinType.ReSpin)
                .InstancePerLifetimeScope();

            // Its dependencies resolve lazily, so the processor and the lock-it-link controller,
            // which are registered further down, are found. The four transition controllers all
            // resolve this same scoped instance.
            builder.Register(c => new Slot245FallenIconsController(
              c.Resolve<IIconMovementController>(),
              c.Resolve<Slot245FallenIconsProcessor>(),
              c.Resolve<Slot245LockItLinkController>(),
              c.Resolve<IFooterFreeSpinsTotalWinController>(),
              c.Resolve<IResponseProvider<SpinResponse>>(),
              c.Resolve<IJackpotDataProvider>(),
              c.Resolve<ISlot245JackpotMultiplierDataProvider>(),
              c.Resolve<Slot245Config>().EmptyIconId
            )).InstancePerLifetimeScope();

            // Named parameter: the constructor parameter must be called buttonId for the string to
            // reach it.
            builder.RegisterType<InfoTooltipComponent>()
                .WithParameter("buttonId", "info_button")
                .InstancePerLifetimeScope();

            // Receives the shared scoped config twice over, once as ISlotSwitchEngineConfig and
            // once for EmptyIconId, together with the holder name literal.
            builder.Register(c => new Slot245ReelsAreaIconMovementController(
                c.Resolve<IFramePulse>(),
                c.Resolve<IReelEngine>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ISlotSceneProvider>(),
                c.Resolve<ISlotSwitchEngineConfig>(),
                "tetris_holder",
                c.Resolve<Slot245Config>().EmptyIconId
            )).As<IIconMovementController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot245FallenIconsFactory>().InstancePerLifetimeScope();
            // The three IFallenIconPrizeProcessor registrations that follow each take their prize
            // type from FallenIconsPrizeTypes under a different FallenIconType. A collection
            // resolve yields them in this order: Add2Free, JackpotAdvance, None. A single resolve
            // gets the None processor, because it is registered last.
            builder.RegisterType<FallenIconPrizeProcessorProvider>()
                .As<IFallenIconPrizeProcessorProvider>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot245FallenIconPrizeProcessor(
                c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.Add2Free],
                c.Resolve<IFramePulse>(),
                c.Resolve<ISpinStopFooter>(),
                c.Resolve<ISlotSceneProvider>(),
                c.Resolve<IReelEngine>(),
                c.Resolve<IFooterFreeSpinsTotalWinController>()
            )).As<IFallenIconPrizeProcessor>().InstancePerLifetimeScope();

            // Uses the same scoped jackpot data provider and jackpot panel that the jackpot
            // registrations above expose.
            builder.Register(c => new Slot245FallenIconJackpotPrizeProcessor(
                c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.JackpotAdvance],
                c.Resolve<IFramePulse>(),
                c.Resolve<ISpinStopFooter>(),
                c.Resolve<ISlotSceneProvider>(),
                c.Resolve<IEventAggregator>(),
                c.Resolve<IJackpotDataProvider>(),
                c.Resolve<IReelEngine>(),
                c.Resolve<IFooterFreeSpinsTotalWinController>(),
                c.Resolve<IJackpotPanel<Slot221JackpotPanelItem>>()
            )).As<IFallenIconPrizeProcessor>().InstancePerLifetimeScope();

            builder.Register(c => new NullFallenIconPrizeProcessor(
                c.Resolve<ISlot245FallenIconsConfig>().FallenIconsPrizeTypes[FallenIconType.None]
            )).As<IFallenIconPrizeProcessor>().InstancePerLifetimeScope();

            builder.RegisterType<Slot245FallenIconsProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245LockItLinkController>().InstancePerLifetimeScope();
            // ResolveKeyed needs an IReelSoundModel registered under "FreeSpinsSounds". Without
            // one, Autofac throws when this provider is first resolved, and so does the
            // begin-respins transition that depends on it.
            builder.Register(c => new Slot245WinLinesActionProvider(
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<ILineModelProvider>(),
                c.Resolve<IReelsLinesObject>(),
                c.Resolve<IMultiGameConfig>(),
                c.ResolveKeyed<IReelSoundModel>("FreeSpinsSounds"),
                c.Resolve<IEventAggregator>(),
                c.Resolve<Slot245Config>().RegularEngineIndex
            )).InstancePerLifetimeScope();
        }

        /// <summary>
        /// Adds four ITransitionController registrations. A collection resolve returns them in this
        /// order: begin, process, end, recovery. Each one shares the scoped switcher, fallen-icons
        /// controller and stage holder.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            // Takes the regular spin action provider by its SpinType.Regular key, so that keyed
            // registration must stay in place.
            builder.Register(c => new Slot245BeginReSpinsTransitionController(
                c.Resolve<ISlotSwitcherController>(),
                c.Resolve<Slot245FallenIconsStartAnimationProvider>(),
                c.Resolve<IReSpinsPopupController>(),
                c.Resolve<Slot245FallenIconsController>(),
                c.ResolveKeyed<ISlotActionProvider>(SpinType.Regular),
                c.Resolve<Slot245WinLinesActionProvider>(),
                c.Resolve<IStageHolder>()))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Takes the respin action provider by its SpinType.ReSpin key.
            builder.Register(c => new Slot245RespinProcessTransitionController(
                c.Resolve<Slot245FallenIconsController>(),
                c.Resolve<IStageHolder>(),
                c.ResolveKeyed<ISlotActionProvider>(SpinType.ReSpin)))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot245EndReSpinsTransitionController(
                c.Resolve<ISlotSwitcherController>(),
                c.Resolve<IReSpinsPopupController>(),
                c.Resolve<Slot245FallenIconsController>(),
                c.Resolve<IStageHolder>()))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Receives the recovery interface of the same object the other transitions use as the
            // popup controller.
            builder.Register(c => new Slot245RespinsRecoveryTransitionController(
                c.Resolve<IReSpinsRecoveryController>(),
                c.Resolve<ISlotSwitcherController>(),
                c.Resolve<Slot245FallenIconsController>(),
                c.Resolve<IStageHolder>()
            )).As<ITransitionController>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers each iteration step by its concrete type so that the composite below can
        /// resolve them individually.
        /// </summary>
        private void RegisterProcessors(ContainerBuilder builder)
        {
            builder.RegisterType<Slot245ShowFallenIconsPanelProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245HideFallenIconsPanelProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245SyncFallenIconsProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245ApplyWinMultiplierProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245CollectSingleFallenIconPrizeProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245LockItLinkPrizeProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245RemoveFallenIconsLineProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245PlayFallSoundProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot245MoveFallenIconsProcessor>().InstancePerLifetimeScope();
            // Has no lifetime call, so Autofac's default of a new instance per dependency applies:
            // every resolve builds a fresh composite, while the nine steps inside it stay shared
            // per scope. The array fixes the order in which the composite receives the steps, and
            // changing it changes that order.
            builder.Register(c =>
                    new Slot245FallenIconsCompositeIterationProcessor(new ISlot245FallenIconsIterationProcessor[]
                    {
                            c.Resolve<Slot245SyncFallenIconsProcessor>(),
                            c.Resolve<Slot245ShowFallenIconsPanelProcessor>(),
                            c.Resolve<Slot245ApplyWinMultiplierProcessor>(),
                            c.Resolve<Slot245CollectSingleFallenIconPrizeProcessor>(),
                            c.Resolve<Slot245HideFallenIconsPanelProcessor>(),
                            c.Resolve<Slot245LockItLinkPrizeProcessor>(),
                            c.Resolve<Slot245RemoveFallenIconsLineProcessor>(),
                            c.Resolve<Slot245PlayFallSoundProcessor>(),
                            c.Resolve<Slot245MoveFallenIconsProcessor>()
                    })
            ).As<ISlot245FallenIconsIterationProcessor>();
        }
    }
}
