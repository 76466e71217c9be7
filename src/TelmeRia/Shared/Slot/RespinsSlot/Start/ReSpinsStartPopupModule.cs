using Autofac;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.Start
{
    /// <summary>
    /// The respins start popup: its popup controller is created per request and disposed by its owner, not
    /// Autofac; the controller that opens it is shared within one lifetime scope.
    /// </summary>
    public class ReSpinsStartPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReSpinsStartPopupController>().ExternallyOwned();
            builder.RegisterType<ReSpinsStartController>().As<IReSpinsStartController>().InstancePerLifetimeScope();
        }
    }
}
