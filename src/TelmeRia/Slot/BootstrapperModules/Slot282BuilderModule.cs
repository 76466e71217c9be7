/*
 * Configures the Autofac container for slot machine 282 on top of the multi-engine base module.
 * The load first pulls in shared feature modules, then binds sections of one custom config loaded
 * per lifetime scope. It builds a decorated spin requestor, sets up landing animations and
 * replaces default components with slot-specific ones. Most registrations live per lifetime scope,
 * so services resolved in one slot scope share instances; the free-spin popup and end controllers
 * are instead owned by whoever resolves them.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.StateMachineControllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.StateMachineControllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Shared.Slot.SlotCommon.Slot282;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot273.Icons;
using TelmeRia.Slot.Slot.Slot277.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot277.StartPopup;
using TelmeRia.Slot.Slot.Slot282;
using TelmeRia.Slot.Slot.Slot282.FreeSpins;
using TelmeRia.Slot.Slot.Slot282.LandingAnimator;
using TelmeRia.Slot.Slot.Slot282.Modules;
using TelmeRia.Slot.Slot.Slot282.Response;
using TelmeRia.Slot.Slot.Slot282.StateMachine;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Registrations added here come after base.Load, so under Autofac's default of last
    /// registration wins, any service type registered both here and earlier resolves to the version
    /// here when a single instance is requested.
    /// </summary>
    public class Slot282BuilderModule : MultiEngineComponentsBuilderModule
    {
        #region Private properties

        /// <summary>
        /// Always 282; used both as the key for loading the custom config and as an argument to the
        /// multi-engine spin requestor.
        /// </summary>
        private int MachineId => 282;
		
        #endregion
        #region Interface implementation

        protected override void Load(ContainerBuilder builder)
        {
            // Runs before the overrides below so that they, being registered later, become the
            // defaults for their service types.
            base.Load(builder);
            
			builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
			builder.RegisterModule<ExtraWinModule<SpinResponse>>();
			builder.RegisterModule<StartSlotPopupModule>();
			builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();        
			builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
            builder.RegisterModule<FreeSpinsReTriggerModule>();
            builder.RegisterModule<PaytableModule>();
            

            // Slot-specific feature modules come after the shared ones, so their registrations win
            // where service types overlap.
            builder.RegisterModule<Slot282StackedIconsModule>();
            builder.RegisterModule<Slot282PuzzleProgressModule>();

            //Slot282Config
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot282Config>(MachineId)).InstancePerLifetimeScope();
            // The Slot282Config loaded just above is created once per lifetime scope, so the
            // section registrations below all read from that same instance. These params take the
            // Regular section and the condition provider, are built through
            // PostConstructionFactory.Create, and are exposed only as IGraphicsSlotParams.
            builder.Register(c => PostConstructionFactory.Create(() =>
                new Slot282SlotParams(
                    c.Resolve<Slot282RegularConfig>(),
                    c.Resolve<IConditionProvider>()))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			// Each config section is registered as its own type, so consumers can depend on one
			// section rather than on the whole Slot282Config.
			builder.Register(c => c.Resolve<Slot282Config>().SlotSwitcher ).InstancePerLifetimeScope();
			builder.Register(c => c.Resolve<Slot282Config>().Puzzle ).InstancePerLifetimeScope();
			// The Regular section doubles as ILandingIconsConfig, which is the source of the idle
			// landing icons used by both landing registrations below.
			builder.Register(c => c.Resolve<Slot282Config>().Regular ).AsSelf().As<ILandingIconsConfig>().InstancePerLifetimeScope();
            // Spin requests go through two layers: the inner MultiEngineSpinRequestor gets the
            // response, and the outer ModifiableDecoratorSpinRequestor applies IResponseModifier,
            // which resolves to Slot282ResponseModifier registered further down. The lambda only
            // runs at resolve time, so that later registration is already in place.
            builder.Register(c =>
                    new ModifiableDecoratorSpinRequestor(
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
                            -1),
                        c.Resolve<IResponseModifier<SpinResponse>>(),
                        c.Resolve<IResponseProvider<SpinResponse>>()))
                .As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
            
			//LandingAnimator
			builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Idle], "anim", "anticipation")).InstancePerLifetimeScope();
			// Takes its engine indexes from the Regular section and its icon set from the same
			// idle landing icons as LandedIconComponent, copied to an array with LINQ's ToArray.
			builder.Register(c => new ParametricLandingAnimationComponent<Slot282ParametricLandingAnimator>(c.Resolve<Slot282RegularConfig>().LandingEngineIndexes, false, 3, new[] {1, 1, 1, 1, 1}, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Idle].ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
			// Adds this slot's behavior to the state machine via IStateMachineBehavior.
			builder.RegisterType<Slot282SlotStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
			
			//Slot 282
			builder.RegisterType<Slot282ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

			// components
		    builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
		    // Each RegisterType(...).As<Base>() line in this block puts a concrete component in
		    // place of a base component type, so anything asking for the base type gets this
		    // slot's implementation.
		    builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // The footer reuses the Slot253 footer type with total-win display; the spin and
            // scatter animations below likewise come from other slots.
            builder.RegisterType<FooterWithTotalWinComponent<Slot253Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot119FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot119ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().As<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot282ResponseModifier>().As<IResponseModifier<SpinResponse>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277StartSlotPopupValidator>().As<IStartSlotPopupValidator>().InstancePerLifetimeScope();
            // Both free-spin start and end controllers share the IStateMachineStateController
            // service. An IEnumerable resolve returns both, while a single resolve returns only
            // the one registered last.
            builder.RegisterType<FreeSpinsStartStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinEndStateController>().As<IStateMachineStateController>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsReTriggerController>().As<IFreeSpinsReTriggerController>().InstancePerLifetimeScope();
            // The wrapped IFreeSpinStartController constructor argument is taken from the
            // registration named "FreeSpinsStartController" rather than from the default one.
            // Without this, the argument would resolve back to this same unnamed registration.
            // Resolution fails if no such named registration exists.
            builder.RegisterType<FreeSpinsStartWithReTriggerController>()
                .As<IFreeSpinStartController>()
                .InstancePerLifetimeScope()
                .WithParameter(ResolvedParameter.ForNamed<IFreeSpinStartController>("FreeSpinsStartController"));
            // ExternallyOwned stops the container from disposing these; with no lifetime set, each
            // resolve creates a new instance that the caller must clean up.
            builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsEndController>().As<IFreeSpinsEndController>().ExternallyOwned();
            // From here on, types are registered as themselves only, one per lifetime scope, and
            // are resolved by their concrete type.
            builder.RegisterType<Slot277SlotSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273IconsSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot282SlotModeSwitcherComponent>().InstancePerLifetimeScope();
            // The two strings are passed to the component's constructor exactly as written.
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin_1")).InstancePerLifetimeScope();
        }

        #endregion
    }
}
