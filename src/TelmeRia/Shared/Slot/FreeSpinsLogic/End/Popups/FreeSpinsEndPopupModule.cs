using Autofac;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups
{
    /// <summary>
    /// As FreeSpinsStartPopupModule: the popup controller is created per request and disposed by
    /// its owner, the component is shared within one lifetime scope.
    /// </summary>
    public class FreeSpinsEndPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();

            builder.RegisterType<FreeSpinsEndPopupComponent>().InstancePerLifetimeScope();
        }
    }
}
