using Autofac;
using TelmeRia.Shared.Slot.RespinsSlot.Info.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Info.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.Info
{
    /// <summary>
    /// The respins info popup: its popup controller is created per request and disposed by its owner, not
    /// Autofac; the controller that opens it is shared within one lifetime scope.
    /// </summary>
    public class ReSpinsInfoPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReSpinsInfoPopupController>().ExternallyOwned();
            builder.RegisterType<ReSpinsInfoController>().As<IReSpinsInfoController>().InstancePerLifetimeScope();
        }
    }
}
