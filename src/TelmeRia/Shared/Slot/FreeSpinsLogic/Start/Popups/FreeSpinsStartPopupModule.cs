/*
 * Autofac module for the free-spins start popup. Both controllers are externally owned, so the
 * container never disposes them. The popup component is shared, with one instance per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups
{
    public class FreeSpinsStartPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<FreeSpinsStartPopupDynamicAssetsController>().ExternallyOwned();

            builder.RegisterType<FreeSpinStartPopupComponent>().InstancePerLifetimeScope();
        }
    }
}
