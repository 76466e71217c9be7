using Autofac;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration
{
    /// <summary>
    /// The free spins start popup opens when the machine announces that free spins start.
    /// </summary>
    public class DefaultStartFreeSpinConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinStartPopupListener>().As<IFreeSpinStartPopupListener>().InstancePerLifetimeScope();
        }
    }
}
