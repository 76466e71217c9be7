/*
 * Pulls in the default free-spin start, retrigger and end popup modules, then registers the popup
 * and end controllers and the Slot288 start transition controller.
 */
using Autofac;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;

namespace TelmeRia.Slot.Slot.Slot288.Modules;

public class Slot288FreeSpinPopupModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
        builder.RegisterModule<FreeSpinsReTriggerModule>();
        builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();

        // No lifetime is set, so each resolution makes a new instance, and ExternallyOwned leaves
        // disposal to whoever resolved it rather than to the lifetime scope.
        builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();
        builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();
        builder.RegisterType<FreeSpinsEndController>().As<IFreeSpinsEndController>().ExternallyOwned();
        builder.RegisterType<Slot288FreeSpinsStartTransitionController>().As<ITransitionController>().InstancePerLifetimeScope();
    }
}
