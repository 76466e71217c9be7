/*
 * Registers the paytable component per lifetime scope and both paytable controllers as externally
 * owned; MachineOpenPopupManager disposes each controller it opens.
 */
using Autofac;

namespace TelmeRia.Shared.Popups.Paytable
{
    public class PaytableModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PaytablePopupComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<PaytablePopupController>().ExternallyOwned();
            builder.RegisterType<PaytableWithDynamicAssetsPopupController>().ExternallyOwned();
        }
    }
}
