/*
 * Registers with Autofac everything the Slot286 multi-engine slot needs on top of the shared
 * multi-engine base module: state machine, popups, jackpots, slot params, spin requestor, view
 * components, landing animators, slot switcher and progressive-jackpot workers. Single-purpose
 * workers are registered under string names, grouped into CompositeSequenceWorker instances, and
 * each group is bound to a WorkerTransitionController or WorkerStateMachineController for one
 * transition or state of the SpinResponse state machine. The lambda registrations resolve their
 * named workers only when the composite is first built, so the order of the registrations inside
 * Load does not matter. Most registrations share one instance per lifetime scope.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.AboutPopup.Configuration;
using TelmeRia.Core.BaseGame.AboutPopup.Controller;
using TelmeRia.Core.BaseGame.Configuration;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.Resource;
using TelmeRia.Core.BaseGame.SpinVisuals;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Timer;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Core.BaseGame.Resource.AssetsMap;
using TelmeRia.Core.Resource;
using TelmeRia.Shared.BootstrapperModules.Bonus;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.MultiEngine.Configuration;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.PririTix;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot125.Config;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot188;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot286;
using TelmeRia.Slot.Slot.Slot286.Animations;
using TelmeRia.Slot.Slot.Slot286.Configs;
using TelmeRia.Slot.Slot.Slot286.FreeSpins;
using TelmeRia.Slot.Slot.Slot286.Jackpot;
using TelmeRia.Slot.Slot.Slot286.JackpotProgression;
using TelmeRia.Slot.Slot.Slot286.Modules;
using TelmeRia.Slot.Slot.Slot286.Popups.Jackpot;
using TelmeRia.Slot.Slot.Slot286.Progressive;
using TelmeRia.Slot.Slot.Slot286.Switcher;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using MinigameEngine.API.Waggles;
using ReelsEngine;
using ReelsEngine.SlotMachineCore.Card;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac module for Slot286, extending MultiEngineComponentsBuilderModule; Autofac calls Load
    /// when the module is registered into a ContainerBuilder.
    /// </summary>
    public class Slot286BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Adds Slot286 registrations after the base ones, delegating the landing, switcher and
        /// progressive-jackpot groups to the private helpers.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations come first so that, under Autofac's last-registration-wins
            // default, any service registered again below replaces the base default.
            base.Load(builder);
            // The state machine is typed on SpinResponse, matching the generic transition types
            // used in the controllers below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();

            #region Free spins
            // Free-spin start and end popup modules, each followed by its default configuration
            // module.
            builder.RegisterModule<FreeSpinsStartPopupModule>();
            builder.RegisterModule<FreeSpinsEndPopupModule>();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            #endregion Free spins

            #region Paytable
            builder.RegisterModule<PaytableModule>();
            #endregion Paytable

            #region Jackpots
            // Slot-specific progressive and jackpot modules; the jackpot config service itself is
            // supplied further down from Slot286Config.
            builder.RegisterModule<Slot286ProgressiveModule>();
            builder.RegisterModule<Slot286JackpotModule>();
            #endregion Jackpots

            // The extra-win popup, its state behavior and its transition behavior are wired
            // together; the transition behavior joins any other IStateMachineBehavior
            // registrations.
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>().As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            // Consumers asking for the base FreeSpinsStartPopupController get the Slot286
            // subclass; ExternallyOwned keeps Autofac from disposing it, and with no sharing
            // setting each resolve creates a new instance.
            builder.RegisterType<Slot286FreeSpinsStartPopupController>().As<FreeSpinsStartPopupController>().ExternallyOwned();

            #region Slot params

            // Built by hand so the IConditionProvider can be passed in and the construction routed
            // through PostConstructionFactory; it is exposed only as IGraphicsSlotParams.
            builder.Register(c =>
                    PostConstructionFactory.Create(() => new Slot286SlotParams(c.Resolve<IConditionProvider>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            #endregion Slot params

            // Constructed manually because one argument is CurrentSlotId read from
            // ICurrentSlotIdStorage at resolution time; being per lifetime scope, the requestor
            // keeps the slot id that was current when it was first resolved in that scope.
            builder.Register(c => new MultiEngineSpinRequestor(c.Resolve<ISpinFacadeProvider>(),
                c.Resolve<ICheatAreaProvider>(), c.Resolve<IMultiplierDataProvider>(),
                c.Resolve<IBetManagerProvider>(),
                c.Resolve<IStageHolder>(),
                c.Resolve<IMultiEngineResponseHolder>(),
                c.Resolve<IMultiEngineReelMapping>(),
                c.Resolve<IMultiReelEngine>(),
                c.Resolve<IMultiEngineSlotParams>(),
                c.Resolve<IResponseProvider<SpinResponse>>(),
                c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId,
                -1)).As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();
            
            // The adapter component fills the BaseGameLogicComponent role for this slot.
            builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // The string "info_button" is supplied only to a constructor parameter named
            // buttonName; the component is registered under its own type only.
            builder.RegisterType<Slot203JackpotTooltipComponent>().WithParameter("buttonName", "info_button").InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286Config>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            // TypedParameter.From(true) supplies the constructor's bool argument by type, so the
            // constructor should have only one bool parameter for this to be unambiguous.
            builder.RegisterType<MultiEngineReelEngineComponent>().As<ReelEngineComponentBase>().WithParameter(TypedParameter.From(true)).InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // The Jackpot section of Slot286Config is exposed as its own type and as both jackpot
            // interfaces; within a scope all three resolve to the same object because
            // Slot286Config itself is per scope.
            builder.Register(c => c.Resolve<Slot286Config>().Jackpot)
                .AsSelf().As<IJackpotMappingConfig>().As<IJackpotConfig>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot286ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            // The three helpers only add registrations, so calling them here rather than earlier
            // changes nothing except which registration wins if a service were registered twice.
            RegisterLanding(builder);
            RegisterSwitcher(builder);
            RegisterProgressiveJackpot(builder);
            //FreeSpins
            builder.RegisterType<Slot286FreeSpinsController>().InstancePerLifetimeScope();
            // The literal names match the Workers constants because each constant's value is its
            // own identifier, so the composites can resolve these by either form.
            builder.RegisterType<Slot286BeginFreeSpinsWorker>().Named<IWorker>("BeginFreeSpins").InstancePerLifetimeScope();
            builder.RegisterType<Slot286EndFreeSpinsWorker>().Named<IWorker>("EndFreeSpins").InstancePerLifetimeScope();
            
            //Progressive
            builder.RegisterType<Slot286ProgressiveSwitcherWorker>().Named<IWorker>("ChestState").InstancePerLifetimeScope();

            //StartFreeSpins transition from base to FS
            builder.Register(c => new CompositeSequenceWorker(
                    c.ResolveNamed<IWorker>("ChestState"),
                    c.ResolveNamed<IWorker>(Workers.ResetJackpotProgression),
                    c.ResolveNamed<IWorker>("JackpotProgressionSwitcher"),
                    c.ResolveNamed<IWorker>("BeginFreeSpins")))
                .Named<IWorker>(Workers.CompositeSrartFreespin)
                .InstancePerLifetimeScope();
            // Binds the Scatter to FreeSpin transition to the composite named
            // CompositeSrartFreespin, which groups ChestState, ResetJackpotProgression,
            // JackpotProgressionSwitcher and BeginFreeSpins in that order; several controllers
            // share the ITransitionController service, so they are found by resolving the
            // collection, while a single resolve would return only the last one.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.CompositeSrartFreespin))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>("Scatter", "FreeSpin")))
                .InstancePerLifetimeScope();

            //RecoveryFreeSpins transition from base to FS
            builder.Register(c => new CompositeSequenceWorker(
                    c.ResolveNamed<IWorker>("ChestState"),
                    c.ResolveNamed<IWorker>("JackpotProgressionSwitcher"),
                    c.ResolveNamed<IWorker>("JackpotProgressionRecovery"),
                    c.ResolveNamed<IWorker>("BeginFreeSpins")))
                .Named<IWorker>(Workers.CompositeRecoveryFreespin)
                .InstancePerLifetimeScope();
            // Recovery into free spins from InitGame differs from the normal start: it does not
            // reset the progression, and it adds JackpotProgressionRecovery after the switcher,
            // before BeginFreeSpins.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.CompositeRecoveryFreespin))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery")))
                .InstancePerLifetimeScope();

            //EndFreeSpins transition
            builder.Register(c => new CompositeSequenceWorker(
                    c.ResolveNamed<IWorker>("ChestState"),
                    c.ResolveNamed<IWorker>("JackpotProgressionSwitcher"),
                    c.ResolveNamed<IWorker>("EndFreeSpins")))
                .Named<IWorker>(Workers.CompositeEndFreespin)
                .InstancePerLifetimeScope();
            // End of free spins is handled as a state controller for the state named
            // "EndOfFreeSpins" rather than as a transition; its composite groups ChestState,
            // JackpotProgressionSwitcher and EndFreeSpins.
            builder.RegisterType<WorkerStateMachineController>().As<IStateMachineStateController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.CompositeEndFreespin))
                .WithParameter(TypedParameter.From("EndOfFreeSpins"))
                .InstancePerLifetimeScope();
            // Pairs the progression fly worker with the jackpot popup worker; both are registered
            // in RegisterProgressiveJackpot.
            builder.Register(c => new CompositeSequenceWorker(
                    c.ResolveNamed<IWorker>(Workers.JackpotProgressionFly),
                    c.ResolveNamed<IWorker>("JackpotPopup")))
                .Named<IWorker>(Workers.CompositeJackpotProgression)
                .InstancePerLifetimeScope();
            // Both Stop transitions, to FreeSpin and to EndOfFreeSpins, use this one composite;
            // since it is per lifetime scope, the two controllers share the same composite
            // instance and its workers.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.CompositeJackpotProgression))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>("Stop", "FreeSpin")))
                .InstancePerLifetimeScope();
            // A second controller registration is needed because each WorkerTransitionController
            // is tied to a single TransitionIndex.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(Workers.CompositeJackpotProgression))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins"))).InstancePerLifetimeScope();
        }

        /// <summary>
        /// Exposes the Switcher section of Slot286Config and registers the slot and icon switchers
        /// used when the multi-engine slot changes.
        /// </summary>
        private void RegisterSwitcher(ContainerBuilder builder)
        {
            builder.Register(c => c.Resolve<Slot286Config>().Switcher).InstancePerLifetimeScope();

            // AsSelf plus As<ISlotSwitcher> gives both services the same instance within a scope.
            builder.RegisterType<Slot286SlotSwitcher>().AsSelf().As<ISlotSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286SlotSwitcherController>().As<ISlotSwitcherController>().InstancePerLifetimeScope();
            // Without a sharing setting, each resolve of Slot286IconSwitcher creates a new
            // instance.
            builder.RegisterType<Slot286IconSwitcher>();
        }

        /// <summary>
        /// Registers the reel-landing components, reusing scatter and regular-spin animation
        /// components from Slot144 and Slot188 alongside Slot286's own free-spin animation.
        /// </summary>
        private void RegisterLanding(ContainerBuilder builder)
        {
            builder.RegisterType<Slot286ResponseHolderModifier>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot188RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            // The seven icon IDs here must match the list given to the landing animator below;
            // they are written out twice, so changing one list without the other makes the two
            // diverge.
            builder.Register(c =>
                    new LandedIconComponent(new List<int>
                    {
                        15,
                        16,
                        17,
                        18,
                        42,
                        43,
                        44
                    }, "anim", new[]
                    {
                        "anticipation",
                    }))
                .InstancePerLifetimeScope();
            // Registered as ILandingAnimator, presumably for CompositeLandingAnimatorComponent to
            // collect together with any other animators.
            builder.Register(c =>
                    new BaseSingleLandingAnimationComponent<Slot188BingoLandingAnimator>(false, new[]
                    {
                        15, 16, 17, 18,
                        42, 43, 44
                    }))
                .As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Registers the progressive-jackpot config section, its helpers and the named workers that
        /// the free-spin and Stop composites in Load resolve by name.
        /// </summary>
        private void RegisterProgressiveJackpot(ContainerBuilder builder)
        {
            builder.Register(c =>
                    c.Resolve<Slot286Config>().JackpotProgression)
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot286FlyJackpotProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286JackpotHoldersProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286JackpotIconFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot286JackpotProgressionController>().InstancePerLifetimeScope();
            // Registered under Workers.JackpotProgressionSwitcher, which the composites also
            // resolve through the literal "JackpotProgressionSwitcher"; both forms name the same
            // worker.
            builder.RegisterType<Slot286JackpotProgressionSwitcherWorker>().Named<IWorker>(Workers.JackpotProgressionSwitcher).InstancePerLifetimeScope();
            
            builder.RegisterType<Slot286JackpotProgressionFlyWorker>().Named<IWorker>(Workers.JackpotProgressionFly).InstancePerLifetimeScope();
            
            // Resolved only by the recovery composite, after the switcher and before
            // BeginFreeSpins.
            builder.RegisterType<Slot286ProgressionRecoveryWorker>().Named<IWorker>(Workers.JackpotProgressionRecovery).InstancePerLifetimeScope();

            // Resolved only by the normal free-spin start composite, so a recovered session keeps
            // its progression.
            builder.RegisterType<Slot286ResetProgressionWorker>().Named<IWorker>(Workers.ResetJackpotProgression).InstancePerLifetimeScope();

            builder.RegisterType<Slot286JackpotPopupController>().InstancePerLifetimeScope();
            // Registered under Workers.JackpotPopup, which the jackpot-progression composite
            // resolves through the literal "JackpotPopup".
            builder.RegisterType<Slot286JackpotPopupWorker>().Named<IWorker>(Workers.JackpotPopup).InstancePerLifetimeScope();
        }
    }

    /// <summary>
    /// Names for the named IWorker registrations; nameof makes each value equal to its identifier,
    /// so renaming a constant also changes the registration key, and any literal string still using
    /// the old name then fails to resolve.
    /// </summary>
    internal class Workers
    {
        public const string BeginFreeSpins = nameof(BeginFreeSpins);
        public const string ChestState = nameof(ChestState);

        /// <summary>
        /// Keys for the composite workers bound to the state-machine controllers in Load.
        /// </summary>
        public const string CompositeEndFreespin = nameof(CompositeEndFreespin);
        public const string CompositeSrartFreespin = nameof(CompositeSrartFreespin);
        public const string CompositeRecoveryFreespin = nameof(CompositeRecoveryFreespin);
        
        public const string EndFreeSpins = nameof(EndFreeSpins);

        /// <summary>
        /// Keys for the progression workers registered in RegisterProgressiveJackpot.
        /// </summary>
        public const string JackpotProgressionFly = nameof(JackpotProgressionFly);
        public const string JackpotProgressionSwitcher = nameof(JackpotProgressionSwitcher);
        public const string JackpotProgressionRecovery = nameof(JackpotProgressionRecovery);
        public const string ResetJackpotProgression = nameof(ResetJackpotProgression);

        /// <summary>
        /// JackpotPopup is one part of the CompositeJackpotProgression group used on both Stop
        /// transitions.
        /// </summary>
        public const string JackpotPopup = nameof(JackpotPopup);
        public const string CompositeJackpotProgression = nameof(CompositeJackpotProgression);
    }
}
