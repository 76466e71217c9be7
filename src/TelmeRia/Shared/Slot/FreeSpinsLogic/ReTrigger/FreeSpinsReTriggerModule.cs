using Autofac;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger
{
    /// <summary>
    /// As FreeSpinsStartPopupModule: the re-trigger popup controller is created per request and
    /// disposed by its owner.
    /// </summary>
    public class FreeSpinsReTriggerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinsReTriggerPopupController>().ExternallyOwned();
        }
    }
}
