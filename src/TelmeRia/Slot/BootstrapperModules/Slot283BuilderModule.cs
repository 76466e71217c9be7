/*
 * Configures the Autofac container for machine 283. Load runs the base module first, then loads
 * the feature modules, registers the game components, and exposes each section of the loaded
 * Slot283Config as its own service. It ends with four helpers for the background, jackpots,
 * state-machine controllers and workers. MachineId feeds the game info, the config lookup and the
 * spin requestor, so an override of it moves all three together. Workers are registered by name in
 * RegisterWorkers and looked up by the same names in RegisterStmControllers, so a rename must
 * change both places.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot261.Animations;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using TelmeRia.Slot.Slot.Slot273.Footer;
using TelmeRia.Slot.Slot.Slot273.FreeSpins;
using TelmeRia.Slot.Slot.Slot273.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot277.Bonus;
using TelmeRia.Slot.Slot.Slot283.Animations;
using TelmeRia.Slot.Slot.Slot283.Bonus;
using TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier;
using TelmeRia.Slot.Slot.Slot283.Configs;
using TelmeRia.Slot.Slot.Slot283.FeatureBet;
using TelmeRia.Slot.Slot.Slot283.IconRemover;
using TelmeRia.Slot.Slot.Slot283.Modules;
using TelmeRia.Slot.Slot.Slot283.MultiplierIndicator;
using TelmeRia.Slot.Slot.Slot283.Workers;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot273;
using TelmeRia.Slot.Slot.Slot283;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Builds on the multi-engine base module and adds or replaces registrations for this machine;
    /// subclasses can change the id, the jackpot setup and the background.
    /// </summary>
    public class Slot283BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Read lazily inside the registration lambdas at resolve time, so an overriding subclass
        /// gets its own id in GameInfo, the custom config load and SpinRequestor alike.
        /// </summary>
        protected virtual int MachineId => 283;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs before the registrations below. When Autofac resolves a single service it uses
            // the last registration, so anything registered here for a service the base module
            // also registers takes precedence.
            base.Load(builder);

            // Each RegisterModule call pulls in that module's own registrations. Generic arguments
            // bind the shared extra-win and bonus-adapter modules to SpinResponse.
            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<Slot283FreeSpinsModule>();
            builder.RegisterModule<Slot283ReTriggerModule>();
            builder.RegisterModule<Slot283StateMachineModule>();
            builder.RegisterModule<Slot283FakeReelsModule>();
            builder.RegisterModule<Slot283BonusModule>();
            builder.RegisterModule<ExternalBonusGameToCommonBonusAdapterModule<SpinResponse>>();
            builder.RegisterType<Slot283MultiEngineIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277BonusExtraWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ResponseConverter>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283ProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();
            // Created once per lifetime scope from the current MachineId.
            builder.Register(c => new GameInfo(MachineId)).InstancePerLifetimeScope();

            // The custom config is loaded once per lifetime scope. The section registrations
            // further down all read from this one instance, so every section within a scope comes
            // from the same load.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot283Config>(MachineId)).InstancePerLifetimeScope();

            // Both registrars are kept under IConditionRegistrar. A collection resolve returns
            // both, while a single resolve returns the Slot283 one because it is registered last.
            builder.RegisterType<Slot273ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            // Registered as ReelEngineComponentBase, while the default multi-engine engine on the
            // previous line is registered only as itself, so both can be resolved independently.
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new System.Collections.Generic.List<int> { 1 })).InstancePerLifetimeScope();
            builder.RegisterType<ResponseValidatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot270ResponseValidator>().As<IResponseValidator>().InstancePerLifetimeScope();

            // TypedParameter fills the constructor's int parameter with MachineId, and no
            // container lookup is made for it.
            builder.RegisterType<SpinRequestor>().WithParameter(TypedParameter.From(MachineId)).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            // Callers resolving ISpinRequestor<SpinResponse> receive
            // MultiEngineDecoratorSpinRequestor wrapping the SpinRequestor above, not the bare
            // requestor.
            builder.RegisterDecorator<MultiEngineDecoratorSpinRequestor, ISpinRequestor<SpinResponse>>();
            builder.RegisterType<Slot283IconCorrector>().InstancePerLifetimeScope();
            // Slot params are built from the condition provider, both configs and the icon
            // corrector, and passed through PostConstructionFactory.Create before being exposed as
            // IGraphicsSlotParams. The landing animators below read their scatter and bonus icon
            // lists from this service.
            builder.Register(c =>
                PostConstructionFactory.Create(() => 
                    new Slot283SlotParams(c.Resolve<IConditionProvider>(), c.Resolve<Slot273FreeSpinsConfig>(), c.Resolve<Slot273RegularConfig>(), c.Resolve<Slot283IconCorrector>()))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Each section is registered under its own runtime type, so consumers can depend on
            // one section without taking the whole Slot283Config.
            builder.Register(c => c.Resolve<Slot283Config>().Regular).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot283Config>().FreeSpins).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot283Config>().ScatterGame).InstancePerLifetimeScope();
            // The switcher section is exposed as itself and as both indicator-config interfaces.
            // Within a scope, all three resolve to the same object.
            builder.Register(c => c.Resolve<Slot283Config>().Switcher).AsSelf().As<ISlot273FeatureBetIndicatorConfig>().As<ISlot273IndicatorStatesConfig>().InstancePerLifetimeScope();
            // The explicit IJackpotConfig type argument registers the section under that
            // interface, which RegisterJackpots resolves.
            builder.Register<IJackpotConfig>(c => c.Resolve<Slot283Config>().JackpotConfig).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot283Config>().SubstituteConfig).InstancePerLifetimeScope();

            // Landing animator for scatter icons. Their icon indexes are read from the slot params
            // and converted to an array when the component is first resolved in a scope.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                new int[] { 0, 1, 2, 3 }, false, 3, new int[] { 1, 1, 1, 1, 1 }, c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex).ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
            // A second ILandingAnimator, this time for bonus icons. Both animators are kept side
            // by side, and a single ILandingAnimator resolve returns this later one.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                new int[] { 0 }, false, 1, new int[] { 4, 4, 4, 4, 4 }, c.Resolve<IGraphicsSlotParams>().BonusIcons.ToConvertedList(i => i.IconIndex).ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();

            // Takes the landing icons from the free-spins config, along with the two animation
            // names passed as literals.
            builder.Register((c) => new LandedIconComponent(c.Resolve<Slot273FreeSpinsConfig>().LandingIcons, "anim", "anticipation")).InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // The Slot273 footer is wrapped in FooterWithGameStateMachine and served wherever
            // FooterComponent is requested.
            builder.RegisterType<FooterWithGameStateMachine<Slot273Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283FooterEventSenderComponent>().As<TelmeRia.Shared.Slot.SlotEventSenders.FooterEventSenderComponent>().InstancePerLifetimeScope();

            // Has no lifetime modifier, so Autofac's default applies: each resolve of
            // DefaultIconModelComponent creates a new instance.
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>();
            builder.RegisterType<Slot283InfoTooltipComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot283SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();

            // One bet-manager instance per scope serves all three service types as well as its own
            // type.
            builder.RegisterType<Slot221BetManager>().As<FeatureBetFeatureManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetPanelController>().InstancePerLifetimeScope();
            builder.RegisterType<FeatureBetMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283FeatureBetComponent>().InstancePerLifetimeScope();

            // Progress tracking reuses the Slot237 data type, with both the controller and the
            // data provider closed over Slot237ProgressData.
            builder.RegisterType<ProgressController<Slot237ProgressData>>().As<IProgressController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot237ProgressDataProvider>().As<IProgressDataProvider<Slot237ProgressData>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283SwitcherComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273SlotSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsCounterSwitchController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsAccumulatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FreeSpinsAccumulatorController>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponentNew>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().As<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            // Instance per dependency gives each consumer its own multiplier indicator, unlike the
            // per-scope components around it.
            builder.RegisterType<Slot283MultiplierIndicator>().As<ISlotMultiplierIndicatorStateSwitcher>().InstancePerDependency();
            // The same per-scope instance is returned for RegularSpinAnimationComponent,
            // ISlotActionProvider and its own type.
            builder.RegisterType<Slot283RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().As<ISlotActionProvider>().AsSelf().InstancePerLifetimeScope();
            // The constructor's IReelSoundModel is resolved by the "RegularSounds" key, not by
            // type.
            builder.RegisterType<Slot261AutoSpinLineActionProvider>().As<ISlotActionProvider<WinLineActionType>>().AsSelf().WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds")).InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorActivatorDecoratorComponent>().As<IAnticipatorActivatorProvider>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<InitialReelsSetter>().As<IInitialReelsSetter>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283DiamondObjectLoader>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283BeforeBonusAnimationController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283EngineIndexDataProvider>().As<ISlot283EngineIndexDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot283IconsSubstituter>().InstancePerLifetimeScope();

            // RegisterBackground and RegisterJackpots are virtual, so a subclass can replace them.
            // The controller and worker helpers are private and always run.
            RegisterBackground(builder);
            RegisterJackpots(builder);
            RegisterStmControllers(builder);
            RegisterWorkers(builder);
        }

        /// <summary>
        /// Jackpot component with five fixed indexes and the config registered as IJackpotConfig.
        /// </summary>
        protected virtual void RegisterJackpots(ContainerBuilder builder)
        {
            builder.Register(c => new Slot283JackpotComponent(new int[] { 0, 1, 2, 3, 4 }, c.Resolve<IJackpotConfig>())).InstancePerLifetimeScope();
        }

        /// <summary>
        /// The holder name and both state names come from the switcher config. The respin state
        /// name is a literal.
        /// </summary>
        protected virtual void RegisterBackground(ContainerBuilder builder)
        {
            builder.Register(c => new CustomBackgroundComponent(c.Resolve<Slot273SwitcherConfig>().BackgroundStatesHolderName, c.Resolve<Slot273SwitcherConfig>().BackgroundDefaultState, c.Resolve<Slot273SwitcherConfig>().BackgroundFreeSpinState, "respin")).InstancePerLifetimeScope();
        }

        /// <summary>
        /// Each controller pairs a named worker with a transition index built from a transition
        /// type and the "MakeRequest"/"Stop" pair. The four registrations stay side by side under
        /// ITransitionController instead of replacing each other.
        /// </summary>
        private void RegisterStmControllers(ContainerBuilder builder)
        {
            // The regular, scatter and free-spin stop transitions share the "SlotStop" worker.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
               .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop"))).InstancePerLifetimeScope();
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
               .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>("MakeRequest", "Stop"))).InstancePerLifetimeScope();
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("SlotStop"))
               .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop"))).InstancePerLifetimeScope();
            // The bonus stop transition uses the "StopToBonus" worker.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("StopToBonus"))
               .WithParameter(TypedParameter.From(TransitionIndex.FromType<MakeRequestToStopBonus<SpinResponse>>("MakeRequest", "Stop"))).InstancePerLifetimeScope();
            // State controller for the state string "BeforeBonusAnimationsState", backed by the
            // worker registered under that same name.
            builder.RegisterType<WorkerStateMachineController>().As<IStateMachineStateController>().WithParameter(ResolvedParameter.ForNamed<IWorker>("BeforeBonusAnimationsState")).WithParameter(TypedParameter.From("BeforeBonusAnimationsState")).InstancePerLifetimeScope();
        }

        /// <summary>
        /// These names must match those looked up in RegisterStmControllers. Each worker is
        /// registered only by name, so it can be reached only through a named lookup.
        /// </summary>
        private void RegisterWorkers(ContainerBuilder builder)
        {
            // The stop worker gets the "RegularSounds" sound model, the same one the auto-spin
            // line provider uses.
            builder.RegisterType<Slot283SlotStopWorker>().Named<IWorker>("SlotStop").WithParameter(ResolvedParameter.ForNamed<IReelSoundModel>("RegularSounds")).InstancePerLifetimeScope();
            builder.RegisterType<Slot283StopToBonusWorker>().Named<IWorker>("StopToBonus").InstancePerLifetimeScope();
            builder.RegisterType<Slot283BeforeBonusAnimationsWorker>().Named<IWorker>("BeforeBonusAnimationsState").InstancePerLifetimeScope();
        }
    }
}
