using Autofac;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.End.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.End
{
    /// <summary>
    /// The respins end popup: its popup controller is created per request and disposed by its owner, not
    /// Autofac; the controller that opens it is shared within one lifetime scope.
    /// </summary>
    public class ReSpinsEndPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ReSpinsEndPopupController>().ExternallyOwned();
            builder.RegisterType<ReSpinsEndController>().As<IReSpinsEndController>().InstancePerLifetimeScope();
        }
    }
}
