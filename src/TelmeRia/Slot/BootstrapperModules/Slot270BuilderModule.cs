/*
 * Wires up machine 270 in Autofac on top of the shared multi-engine registrations. It covers the
 * generic game state machine with its machine-specific transition and state controllers, a custom
 * config loaded by machine id and split into sub-configs, and a hand-built multi-engine spin
 * requestor. It also adds landing animators, the watermark, sticky watermark, swap-icons,
 * scatter-game and book controllers, popups, fake reels and a response validator. Every
 * registration in the file is instance-per-lifetime-scope, so each scope shares one instance per
 * registration. Many factory lambdas resolve the config, slot params or landing-icons config when
 * they run, so they depend on those registrations made earlier in the same Load.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot249;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.Slot.Slot270.Book;
using TelmeRia.Slot.Slot.Slot270.Book.Popups;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot270.Popups;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.Slot.Slot270.ScatterGame;
using TelmeRia.Slot.Slot.Slot270.StateControllers;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using TelmeRia.Slot.Slot.Slot270.SwapIconsFeature;
using TelmeRia.Slot.Slot.Slot270.Transitions;
using TelmeRia.Slot.Slot.Slot270.Watermark;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using TelmeRia.Slot.SlotMarket;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac module for machine 270; Load runs the base multi-engine registrations first, then
    /// adds or replaces services for this machine.
    /// </summary>
    public class Slot270BuilderModule : MultiEngineComponentsBuilderModule
    {
        #region local properties

        /// <summary>
        /// Single source for the machine id, used to load the custom config, build the spin
        /// requestor and construct the scatter game controller.
        /// </summary>
        private int MachineId => 270;

        #endregion

        #region overrides & implementation

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that, where the base registers the same service, the registration
            // below wins for single resolution, since Autofac returns the last one registered.
            base.Load(builder);
            builder.RegisterModule<WatermarkModule<Slot270WaterItem>>();

            // Both helpers register several implementations under one interface, so a consumer
            // taking IEnumerable of that interface receives all of them.
            this.RegisterTransitionControllers(builder);
            this.RegisterStateControllers(builder);

            // Condition registration for this machine, resolved through IConditionRegistrar.
            builder.RegisterType<Slot270ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            // State machine module closed over SpinResponse, the response type shared by the spin
            // requestor, behavior and extra-win module below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();

            // Exposes the state machine through the BaseGameLogicComponent service.
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot270SpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();

            builder.RegisterType<Slot270FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270FooterEventSenderComponent>()
                .As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            // Extra-win behavior module, typed to the same SpinResponse as the state machine.
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            
            // Machine-specific state machine behavior, exposed only as IStateMachineBehavior.
            builder.RegisterType<Slot270GameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // Slot params are built by a lambda rather than RegisterType and created once per
            // scope; the landing registrations below read their ScatterIcons and WildIcons.
            builder.Register(c=>
                PostConstructionFactory.Create(()=>new Slot270SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // The custom config is loaded through ISlotConfigManager with machine id 270 once per
            // scope; the five sub-config registrations that follow read properties of this same
            // instance.
            builder.Register(c =>
                c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot270Config>(MachineId))
                .AsSelf()
                .InstancePerLifetimeScope();
            
            // These lambdas hand out config properties at resolve time; if a property is null,
            // Autofac throws, because a delegate registration may not return null.
            builder.Register(c => c.Resolve<Slot270Config>().LandingIconsConfig).As<ILandingIconsConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot270Config>().WatermarkIconsConfig).As<IWatermarkIconsConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot270Config>().SwapIconsConfig).AsSelf().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot270Config>().ModeIdConfig).AsSelf().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot270Config>().FakeReelsConfig).AsSelf().InstancePerLifetimeScope();

            // Built by hand so the positional integers can be passed: MachineId (270) and a fixed
            // -1 follow the ten resolved services in constructor order.
            builder.Register(c => new MultiEngineSpinRequestor(
                        c.Resolve<ISpinFacadeProvider>(),
                        c.Resolve<ICheatAreaProvider>(),
                        c.Resolve<IMultiplierDataProvider>(),
                        c.Resolve<IBetManagerProvider>(),
                        c.Resolve<Slots.Common.StagesBase.IStageHolder>(),
                        c.Resolve<IMultiEngineResponseHolder>(),
                        c.Resolve<IMultiEngineReelMapping>(),
                        c.Resolve<IMultiReelEngine>(),
                        c.Resolve<IMultiEngineSlotParams>(),
                        c.Resolve<IResponseProvider<SpinResponse>>(),
                        MachineId,
                        -1)).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            
            // Registered as its concrete type only, so it is reachable only by asking for
            // MultiEngineDefaultReelEngineComponent itself.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            // Created with a constructor flag of true and exposed as the ReelEngineComponentBase
            // service.
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // Line-animation services are filled by components from the Slot125 and Slot249
            // namespaces rather than machine-270 types.
            builder.RegisterType<Slot125RegularSpinAnimationComponent>()
                .As<TelmeRia.Slot.Actions.Lines.Animations.RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot249ScatterAnimationComponent>()
                .As<TelmeRia.Slot.Actions.Lines.Animations.ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot125FreeSpinsAnimationComponent>()
                .As<TelmeRia.Slot.Actions.Lines.Animations.FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot125BonusAnimationComponent>()
                .As<TelmeRia.Slot.Actions.Lines.Animations.BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            // Registered as self only, so consumers must ask for this concrete type.
            builder.RegisterType<Slot270TotalWinAnimationComponent>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            
            // Icon indices are built in order: scatter, wild, lantern landing icons, gold landing
            // icons, then the first key of ElephantSwapMap. For example, scatter [10], wild [11],
            // lantern [12,13], gold [14] and key 20 give [10,11,12,13,14,20]. Concat keeps
            // duplicates, and First throws if the swap map is empty. The three strings are passed
            // through as given.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i=>i.IconIndex)
                        .Concat(c.Resolve<IGraphicsSlotParams>().WildIcons.ToConvertedList(i=>i.IconIndex))
                        .Concat(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Lantern])
                        .Concat(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Gold])
                        .Concat(new List<int>{ c.Resolve<Slot270SwapIconsFeatureConfig>().ElephantSwapMap.First().Key})
                        .ToList(), "anim", "anticipation","transition"))
                .InstancePerLifetimeScope();
            
            // One of two ILandingAnimator registrations; this one covers wild, lantern and gold
            // icon indices with the integer arguments 1 and five 4s. IEnumerable consumers get
            // both, and a single resolve returns the later, scatter one.
            builder.Register(c => new ParametricLandingAnimationComponent
                <ParametricLandingAnimator>(
                    TypeExtensions.GetArray<int>(0), false, 1, new[] {4, 4, 4, 4, 4}
                    , c.Resolve<IGraphicsSlotParams>().WildIcons.ToConvertedList(i=>i.IconIndex)
                        .Concat(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Lantern])
                        .Concat(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Gold]).ToArray())
                ).As<ILandingAnimator>().InstancePerLifetimeScope();
          
            // Second landing animator, for scatter icon indices only, with the integer arguments 2
            // and five 1s.
            builder.Register(c => new ParametricLandingAnimationComponent
                <ParametricLandingAnimator>(
                    TypeExtensions.GetArray<int>(0), false, 2, new[] {1, 1, 1, 1, 1}
                    , c.Resolve<IGraphicsSlotParams>().ScatterIcons
                        .ToConvertedList(i => i.IconIndex)
                        .ToArray<int>())
                ).As<ILandingAnimator>().InstancePerLifetimeScope();

            // The IReelSoundModel constructor argument comes from the registration keyed
            // "RegularSounds" instead of the default IReelSoundModel.
            builder.RegisterType<Slot270AutoSpinWinLineActionProvider>()
                .As<TelmeRia.Slot.Actions.ISlotActionProvider<TelmeRia.Slot.Actions.Lines.WinLineActionType>>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot270IconsPositionProvider>().As<ISlotIconsPositionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270StickyWatermarkComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270StickyWatermarkController>().As<IStickyWatermarkController>().InstancePerLifetimeScope();
            // TypedParameter supplies the string "StickyIconsHolder" to the loader's string
            // constructor parameter.
            builder.RegisterType<Slot270StickyWatermarkLoader>().As<ISlot270StickyWatermarkLoader>()
                .WithParameter(TypedParameter.From("StickyIconsHolder"))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot270DenominationFeatureStateProvider>().As<IDenominationFeatureStateProvider>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot270WatermarkComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270WatermarkController>().AsSelf().InstancePerLifetimeScope();

            // With one lifetime-scope registration carrying two As clauses, both interfaces
            // resolve to the same instance within a scope, so data and initialize-state queries
            // share state.
            builder.RegisterType<Slot270WatermarkIconDataProvider>().As<IWatermarkDataProvider<Slot270WaterItem>>()
                .As<IWatermarkInitializeStateProvider>()
                .InstancePerLifetimeScope();
            // The state provider is likewise one per-scope instance behind its two interfaces and
            // its own type.
            builder.RegisterType<Slot270WatermarkStateProvider>().As<IWatermarkStateProvider<Slot270WaterItem>>()
                .As<IWatermarkInitializer>().AsSelf()
                .InstancePerLifetimeScope();
            // The string "WatermarkHolder_0" is injected as the controller's string constructor
            // argument; the same instance serves the interface and the concrete type.
            builder.RegisterType<WatermarkEngineController<Slot270WaterItem>>()
                .As<IWatermarkEngineController>().AsSelf()
                .WithParameter(TypedParameter.From("WatermarkHolder_0"))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot270ScatterGameObjectLoader>().As<IScatterGameObjectLoader>().InstancePerLifetimeScope();
            // MachineId is passed as a typed int parameter, so it fills the controller's int
            // constructor argument.
            builder.RegisterType<Slot270ScatterGameController>().AsSelf().WithParameter(TypedParameter.From(MachineId))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot270SwitcherController>().As<ISlotSwitcherController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270StartFreeSpinsPopupController>().As<ISlot270StartFreeSpinsPopupController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270EndFreeSpinsPopupController>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270SwapIconsFeatureComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270SwapIconsFeaturePanelController>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270SwapIconsController>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270SwapIconsFeatureDataProvider>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270TooltipPopupController>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270TooltipPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270MaxWatermarkPopupController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270MaxWatermarkComponent>().InstancePerLifetimeScope();

            // A helper from the Slot163 namespace serves as the market request helper, and the
            // same instance can also be resolved by its concrete type.
            builder.RegisterType<Slot163RequestHelperComponent>().As<ISlotMarketRequestHelper>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot270BookComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270BookDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270BookPopupController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270CompletePagePopupController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270MultiplierIconsWinAnimationProvider>()
                .As<IMultiplierIconsWinAnimationProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot270EndFreeSpinsActionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270ScatterActionProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot270MultiEngineIconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
           
            // The fake-reels controller and provider are each exposed both by interface and by
            // concrete type, sharing one instance per scope.
            builder.RegisterType<Slot270MultiEngineFakeReelsController>()
                .As<IFakeReelsController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot270FakeReelsProvider>()
                 .As<IFakeReelsProvider>()
                 .AsSelf()
                 .InstancePerLifetimeScope();
            // Machine-specific average-bet correction behind IAverageBetCorrector.
            builder.RegisterType<Slot270AverageBetCorrector>().As<IAverageBetCorrector>().InstancePerLifetimeScope();

            // Draw order is built from the swap config's ElephantIdsList, read when the component
            // is first resolved in a scope.
            builder.Register(c => new UpperOrderedMultiEngineIconsDrawOrderComponent(c.Resolve<Slot270SwapIconsFeatureConfig>().ElephantIdsList))
                .InstancePerLifetimeScope();
            
            // The validator is resolved as IResponseValidator, while ResponseValidatorComponent is
            // registered by its concrete type.
            builder.RegisterType<Slot270ResponseValidator>().As<IResponseValidator>().InstancePerLifetimeScope();
            builder.RegisterType<ResponseValidatorComponent>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// All three controllers share the ITransitionController service; Autofac returns them in
        /// registration order when resolved as a collection, and a single resolve gets the last.
        /// </summary>
        private void RegisterTransitionControllers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot270EndFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270FreeSpinsRecoveryTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270BookToFreeSpinsTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Same pattern for state controllers: the three are resolved together as
        /// IStateMachineStateController in this order.
        /// </summary>
        private void RegisterStateControllers(ContainerBuilder builder) 
        {
            builder.RegisterType<Slot270StickIconsStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270IconsScaleActionStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270ScatterGameStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
        }
        
        #endregion
    }
}
