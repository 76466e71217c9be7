using Autofac;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    /// <summary>
    /// The end of free spins popup opens when the machine announces the end of its free spins.
    /// </summary>
    public class DefaultEndFreeSpinPopupConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinEndPopupListener>().As<IFreeSpinEndPopupListener>().InstancePerLifetimeScope();
        }
    }
}
