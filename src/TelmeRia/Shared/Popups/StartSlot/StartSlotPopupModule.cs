/*
 * Registers the start-slot validator and popup controller as externally owned, and the component
 * and ShowStartSlotController once per lifetime scope, the latter exposed only as
 * IStartSlotController.
 */
using Autofac;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public class StartSlotPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<StartSlotPopupValidator>().As<IStartSlotPopupValidator>().ExternallyOwned();
            builder.RegisterType<ShowStartSlotPopupController>().ExternallyOwned();
            builder.RegisterType<ShowStartSlotPopupComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<ShowStartSlotController>().As<IStartSlotController>().InstancePerLifetimeScope();
        }
    }
}
