using Autofac;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration
{
    /// <summary>
    /// The free spins start popup opens on the machine's own free spins start (its Scatter state); the common start
    /// controller stands under the name "FreeSpinsStartController" that the re-trigger start controllers wrap.
    /// </summary>
    public class DefaultStartFreeSpinConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinStartPopupListener>().As<IFreeSpinStartPopupListener>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinStartController>().Named<IFreeSpinStartController>("FreeSpinsStartController").InstancePerLifetimeScope();
        }
    }
}
