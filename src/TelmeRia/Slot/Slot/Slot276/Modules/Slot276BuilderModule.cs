/*
 * Autofac module that wires every service for machine 276 into the container. Load first runs the
 * base module and then a set of helpers that load the custom config and expose its sections,
 * register landing animators, win line providers, free spins workers and controllers, and
 * condition registrars. It then swaps many base components for game-specific subclasses. Spin
 * requests go through a SpinRequestor wrapped by three decorators, and the "Scatter" stage is
 * driven by a worker state machine that runs a fixed chain of workers. Most services are
 * InstancePerLifetimeScope, so each scope shares one instance, and popup controllers are
 * ExternallyOwned.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Conditions;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot249;
using TelmeRia.Slot.Slot.Slot276.Characters;
using TelmeRia.Slot.Slot.Slot276.Characters.Hunter;
using TelmeRia.Slot.Slot.Slot276.Conditions;
using TelmeRia.Slot.Slot.Slot276.Footer;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using TelmeRia.Slot.Slot.Slot276.Sounds;
using TelmeRia.Slot.Slot.Slot276.StartSlot;
using TelmeRia.Slot.Slot.Slot276.StateMachine;
using TelmeRia.Slot.Slot.Slot276.WinLines;
using TelmeRia.Slot.Slot.Slot277.StartPopup;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    /// <summary>
    /// Module for machine 276 built on MultiEngineComponentsBuilderModule; every registration here
    /// is added after the base module's own registrations.
    /// </summary>
    public class Slot276BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that any service the base also registers is overridden here: Autofac
            // resolves a single service to its last registration, while collection resolves still
            // return all of them.
            base.Load(builder);

            // Configs are registered before the other helpers for readability only; Autofac
            // resolves lambdas lazily, so registration order does not decide which config a lambda
            // gets.
            RegisterConfigs(builder);

            RegisterLanding(builder);

            RegisterWinLines(builder);

            RegisterFreeSpins(builder);
            
            RegisterConditions(builder);

            builder.RegisterType<MultiEngineAnticipatorActivatorComponent>().InstancePerLifetimeScope();
            // AsSelf plus As<IAnticipatorActivatorProvider> share one registration, so both
            // lookups in a scope return the same instance.
            builder.RegisterType<AnticipatorActivatorDecoratorComponent>().AsSelf().As<IAnticipatorActivatorProvider>().InstancePerLifetimeScope();


            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();

            builder.RegisterModule<PaytableModule>();

            builder.RegisterModule<Slot276ProgressiveModule>();

            builder.RegisterModule<Slot276CharacterModule>();

            builder.RegisterModule<Slot276DraculaModule>();

            builder.RegisterModule<Slot276FrankModule>();

            builder.RegisterModule<Slot276CleoModule>();

            builder.RegisterModule<Slot276WolfManModule>();

            builder.RegisterModule<Slot276HunterModule>();

            builder.RegisterType<Slot277StartSlotPopupValidator>().As<IStartSlotPopupValidator>().ExternallyOwned();
            builder.RegisterType<ShowStartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot276StartSlotPopupController>().ExternallyOwned();
            builder.RegisterType<Slot276StartSlotController>().As<IStartSlotController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot276FreeSpinsEndEventSenderComponent>().InstancePerLifetimeScope();

            // Both this and the next line register as IStateMachineBehavior, so resolving
            // IEnumerable<IStateMachineBehavior> yields both, while a single resolve yields the
            // one on the next line.
            builder.RegisterType<Slot276GameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

            builder.RegisterType<Slot276MultipleCharacterStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            // Registered under the base ExperienceComponent type so consumers asking for the base
            // get this subclass.
            builder.RegisterType<Slot276ExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

            builder.RegisterType<GenericGameStateMachineAdapter<SpinResponse>>().As<IGameStateMachineAdapter>().InstancePerLifetimeScope();
            builder.RegisterType<GameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            // Arguments are positional, so their order (Dracula, Frank, WolfMan, Cleo, Hunter)
            // must match the constructor's; each ResolveNamed throws at resolve time if no
            // convention is registered under that exact name.
            builder.Register(c => new Slot276GameStateMachineStates(
                c.ResolveNamed<ISlot276CharacterNameConvention>("DraculaNameConvention"),
                c.ResolveNamed<ISlot276CharacterNameConvention>("FrankNameConvention"),
                c.ResolveNamed<ISlot276CharacterNameConvention>("WolfManNameConvention"),
                c.ResolveNamed<ISlot276CharacterNameConvention>("CleoNameConvention"),
                c.ResolveNamed<ISlot276CharacterNameConvention>("HunterNameConvention"))).InstancePerLifetimeScope();

            builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();

            // The draw order component gets the scatter icons from the regular section of the
            // single Slot276Config loaded in RegisterConfigs.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(c.Resolve<ISlot276RegularConfig>().ScatterIcons)).InstancePerLifetimeScope();

            builder.RegisterType<Slot276FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot276DisableFsIndicatorWorker>().InstancePerLifetimeScope();

            // Exposed only as IGraphicsSlotParams, one instance per lifetime scope.
            builder.Register(c => PostConstructionFactory.Create(() =>
            {
                return new Slot276SlotParams();
            })).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<Slot276FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            // The default reel engine is resolvable only as itself, while the next line exposes
            // the multi-engine one under the base ReelEngineComponentBase.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            builder.Register(_ => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot125RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot249ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot125FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot125BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot276CustomBackgroundComponent>().As<CustomBackgroundComponent>().InstancePerLifetimeScope();
            // TypedParameter matches constructor parameters by type, not name, so the string and
            // int values go to the string and int parameters; the rest come from the container.
            builder.RegisterType<ReelsAreaIconMovementController>()
                .WithParameter(new TypedParameter(typeof(string), "anim_icons_feature"))
                .WithParameter(new TypedParameter(typeof(int), 0))
                .As<IIconMovementController>()
                .InstancePerLifetimeScope();

            // The base requestor is built by hand so MachineId can be passed; its other
            // dependencies are resolved from the current context.
            builder.Register(c => new SpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IStageHolder>(),
                    MachineId)
            ).As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();

            // Autofac applies decorators in registration order, so the last one is outermost: a
            // resolve returns the Scatter decorator wrapping the MultiEngine decorator wrapping
            // the Modifiable decorator wrapping SpinRequestor.
            builder.RegisterDecorator<ModifiableDecoratorSpinRequestor, ISpinRequestor<SpinResponse>>();
            builder.RegisterDecorator<MultiEngineDecoratorSpinRequestor, ISpinRequestor<SpinResponse>>();
            builder.RegisterDecorator<Slot276DecoratorScatterSpinRequestor, ISpinRequestor<SpinResponse>>();

            builder.RegisterType<ReverseDynamicIconModifier<SpinResponse>>()
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();

            // AsSelf lets the scatter chain below resolve the concrete worker, and As<IWorker>
            // adds it to worker collections; both return one shared instance per scope.
            builder.RegisterType<Slot276FooterUnlockingWorker>().AsSelf().As<IWorker>().InstancePerLifetimeScope();
            builder.RegisterType<Slot276FooterLockingWorker>().AsSelf().As<IWorker>().InstancePerLifetimeScope();
            // Controller for the "Scatter" stage, built from a CompositeSequenceWorker over the
            // workers listed in order. The footer locking worker is listed twice; being per-scope,
            // both entries are the same instance. The DelayWorker is created anew each time this
            // lambda runs, with its length taken from AfterScatterDelay. The disable-badge worker
            // is wrapped in a SingleConditionalWorker keyed by the condition name
            // "IsAnyFreeSpinsNext" through IConditionProvider.
            builder.Register(c =>
            {
                return new WorkerStateMachineController(
                    new CompositeSequenceWorker(
                        c.Resolve<Slot276FooterLockingWorker>(),
                        c.Resolve<Slot276FreeSpinsStartCoinsUpdatingWorker>(),
                        c.Resolve<Slot276HunterBadgeWorker>(),
                        new DelayWorker(c.Resolve<IFramePulse>(), c.Resolve<Slot276FreeSpinsConfig>().AfterScatterDelay),
                        new SingleConditionalWorker(c.Resolve<Slot276DisableBadgeWorker>(),
                            c.Resolve<IConditionProvider>(), "IsAnyFreeSpinsNext"),
                        c.Resolve<Slot276TotalWinResetWorker>(),
                        c.Resolve<Slot276StartFreeSpinsWorker>(),
                        c.Resolve<Slot276FreeSpinBgSoundStartWorker>(),
                        c.Resolve<Slot276FooterLockingWorker>(),
                        c.Resolve<Slot276GravestoneDisabledWorker>(),
                        c.Resolve<Slot276KeysDisappearingWorker>()),
                    c.Resolve<IStageHolder>(), "Scatter");
            }).As<IStateMachineStateController>().InstancePerLifetimeScope();

            // No lifetime is given for these two, so Autofac's default applies and each resolve
            // builds a new instance.
            builder.RegisterType<Slot276AutoSpinsSoundComponent>();
            builder.RegisterType<Slot276AutoSpinsSoundController>();
        }

        /// <summary>
        /// Registers the landing setup: one LandedIconComponent and three
        /// ParametricLandingAnimationComponent registrations, all three as ILandingAnimator, so a
        /// collection resolve returns all of them.
        /// </summary>
        private void RegisterLanding(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            // LandedIconComponent receives the free spins LandingIcons plus the two animation
            // names "anim" and "anticipation".
            builder.Register(c => new LandedIconComponent(c.Resolve<Slot276FreeSpinsConfig>().LandingIcons, "anim", "anticipation"))
                .InstancePerLifetimeScope();

            // The three parametric animators pass the same leading arguments and differ only in
            // the count argument (3 here, 1 below) and in the icon set: scatter icon, key icons
            // and hunter scatter icon.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>
                (
                    new[] { 0 }, false, 3, null, 
                    c.Resolve<Slot276FreeSpinsConfig>().ScatterIcon)
            ).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>
                (
                    new[] { 0 }, false, 1, null, 
                    c.Resolve<Slot276FreeSpinsConfig>().KeyIcons.ToArray())
            ).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>
            (
                new[] {0}, 
                false, 
                1, 
                null, 
                c.Resolve<Slot276FreeSpinsConfig>().HunterScatterIcon)
            ).As<ILandingAnimator>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Loads Slot276Config once per scope through the config manager for MachineId, then
        /// registers each section as a lambda over that same instance, so all sections come from
        /// one load. Autofac rejects a null returned by a delegate registration, so a missing
        /// section makes resolving its service fail.
        /// </summary>
        private void RegisterConfigs(ContainerBuilder builder)
        {
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot276Config>(MachineId))
                .AsSelf().InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().Regular)
                .As<ISlot276RegularConfig>().InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().FreeSpins)
                .As<Slot276FreeSpinsConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot276Config>().Flying)
                .As<ISlot276FlyingConfig>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot276Config>().Progressive)
                .As<ISlot276ProgressiveConfig>().InstancePerLifetimeScope();

            // Each character section is registered as ISlot276FeatureConfig, so a collection
            // resolve yields all five (Dracula, Frank, Cleo, WolfMan, Hunter), while a single
            // resolve yields the last, Hunter. AsSelf exposes the concrete type that
            // RegisterConditions asks for.
            builder.Register(c => c.Resolve<Slot276Config>().Dracula)
                .As<ISlot276DraculaConfig>()
                .As<ISlot276FeatureConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().Frank)
                .As<ISlot276FeatureConfig>()
                .As<ISlot276FrankConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Cleo gets no character-specific interface, only ISlot276FeatureConfig and its own
            // type.
            builder.Register(c => c.Resolve<Slot276Config>().Cleo)
                .As<ISlot276FeatureConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().WolfMan) 
                .As<ISlot276FeatureConfig>()
                .As<ISlot276WolfManConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().Hunter)
                .As<ISlot276FeatureConfig>()
                .As<ISlot276HunterConfig>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot276Config>().FsCharacters)
                .As<ISlot276FsCharactersConfig>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// The 276 registrar takes the concrete character configs registered AsSelf in
        /// RegisterConfigs, the five name conventions by key, the spin response provider, badge
        /// data and the feature manager. Both registrars here are IConditionRegistrar, so a
        /// collection resolve returns both.
        /// </summary>
        private void RegisterConditions(ContainerBuilder builder)
        {
            builder.Register(c =>
                    new Slot276ConditionRegistrar(
                        c.Resolve<ISlot276FlyingConfig>(),
                        c.Resolve<Slot276DraculaConfig>(),
                        c.Resolve<Slot276FrankConfig>(),
                        c.Resolve<Slot276CleoConfig>(),
                        c.Resolve<Slot276WolfManConfig>(),
                        c.Resolve<Slot276HunterConfig>(),
                        c.Resolve<ISlot276FsCharactersConfig>(),
                        c.ResolveNamed<ISlot276CharacterNameConvention>("DraculaNameConvention"),
                        c.ResolveNamed<ISlot276CharacterNameConvention>("FrankNameConvention"),
                        c.ResolveNamed<ISlot276CharacterNameConvention>("WolfManNameConvention"),
                        c.ResolveNamed<ISlot276CharacterNameConvention>("CleoNameConvention"),
                        c.ResolveNamed<ISlot276CharacterNameConvention>("HunterNameConvention"),
                        c.Resolve<IResponseProvider<SpinResponse>>(),
                        c.Resolve<Slot276BadgeDataProvider>(),
                        c.Resolve<GameFeatureManager>()
                )
            ).As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<PreloadingCompletedConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers the free spins win line worker and two win line action providers.
        /// </summary>
        private void RegisterWinLines(ContainerBuilder builder)
        {
            builder.RegisterType<Slot276WinLineFreeSpinsWorker>().AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            // ResolvedParameter.ForKeyed fills the IReelSoundModel parameter from the registration
            // keyed "FreeSpinsSounds" instead of the default IReelSoundModel.
            builder.RegisterType<Slot276FreeSpinWinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();
            
            // Also registered AsSelf, so it can be resolved directly as well as through the
            // ISlotActionProvider<WinLineActionType> collection; registration order of AsSelf and
            // WithParameter does not matter.
            builder.RegisterType<Slot276WildSpinWinLineActionProvider>()
                .AsSelf().WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ISlotActionProvider<WinLineActionType>>().InstancePerLifetimeScope();

        }

        /// <summary>
        /// Registers free spins data, workers, popup controllers, calculator, end controller,
        /// retrigger handling and background sound services.
        /// </summary>
        private void RegisterFreeSpins(ContainerBuilder builder)
        {
            builder.RegisterType<Slot276EndFreeSpinsDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot276FreeSpinsStartCoinsUpdatingWorker>().AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276StartFreeSpinsWorker>().AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276EndFreeSpinsWorker>().AsSelf().As<IWorker>().InstancePerLifetimeScope();

            builder.RegisterType<Slot276DisableBadgeWorker>().AsSelf().As<IWorker>().InstancePerLifetimeScope();

            
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();

            // ExternallyOwned keeps the container from disposing these controllers, and with no
            // lifetime set each resolve creates a new one.
            builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsStartPopupDynamicAssetsController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsEndPopupDynamicAssetsController>().ExternallyOwned();

            // Game-specific calculator and end controller replace the IFreeSpinCalculator and
            // IFreeSpinsEndController services under the last-registration-wins rule.
            builder.RegisterType<Slot276FreeSpinsCalculator>().As<IFreeSpinCalculator>().InstancePerLifetimeScope();
            builder.RegisterType<Slot276FreeSpinsEndController>().As<IFreeSpinsEndController>().InstancePerLifetimeScope();

            builder.RegisterModule<FreeSpinsReTriggerModule>();
            builder.RegisterModule<Slot276FreeSpinsReTriggerConfigurationModule>();
            builder.RegisterType<FreeSpinsReTriggerController>()
                .As<IFreeSpinsReTriggerController>().InstancePerLifetimeScope();

            // The wrapped start controller is supplied by name as "FreeSpinsStartController".
            // Without that parameter, its IFreeSpinStartController dependency would resolve to the
            // default registration, which is this same type, and so would depend on itself.
            builder.RegisterType<FreeSpinsStartWithReTriggerController>()
                .As<IFreeSpinStartController>().InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IFreeSpinStartController>("FreeSpinsStartController"));

            builder.RegisterType<Slot276FreeSpinBgSoundStartWorker>().AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot276FreeSpinBgSoundStopWorker>().AsSelf().As<IWorker>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot276FreeSpinBgSoundProvider>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Fixed id 276, passed both to the custom config load and to SpinRequestor.
        /// </summary>
        private static int MachineId => 276;
    }
}
