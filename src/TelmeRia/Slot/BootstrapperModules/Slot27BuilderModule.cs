/*
 * Configures the Autofac container for this slot game on top of the common game state machine
 * setup. Load first runs the base registrations, then adds the paytable, end-free-spins popup
 * configuration and extra-win popup modules. It then registers game-specific components, several
 * of them under shared base types. Most components get one instance per lifetime scope, while the
 * free spins end popup controller is left for its resolver to dispose.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Core.GameStateMachine;
using TelmeRia.Core.GameStateMachine.Elements.Root;
using TelmeRia.Minigame.PopupSystem;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.FreeSpinsLogic;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using ReelsEngine.Core.ReelsSpinLogic;
using Slots.Common.SlotReelsSpinLogic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot27BuilderModule : CommonGameStateMachineBuilderModule
    {
		#region Protected Methods

		protected override void Load(ContainerBuilder builder)
        {
            // Runs before the game-specific registrations, so for any service the base also
            // registers, the registrations below win, because Autofac resolves the last
            // registration by default.
            base.Load(builder);

			builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
			builder.RegisterModule<ExtraWinPopupModule>();

			// This game's scenes use SceneVersion.V2; the lambda builds one params object
			// per lifetime scope.
			builder.Register(c => new DefaultGraphicsSlotParams { SceneVersion = SceneVersion.V2 }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<ImmediatelyStopSpinSoundModelWithGameStateMachineComponent>().As<SpinSoundModelsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsEndPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TelmeRia.Slot.Slot.Slot1.Slot1ScatterGameStateMachineResumeComponent>().InstancePerLifetimeScope();
            // With no lifetime given, each resolve creates a new instance, and the container never
            // disposes it, so whoever resolves it owns its disposal.
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();

            // One instance per scope serves both StaticLinesBetManager and GameFeatureManager, so
            // resolving either type in the same scope returns the same object.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();

        }

		#endregion
	}
}
