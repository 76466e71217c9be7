using Autofac;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    /// <summary>
    /// The end of free spins popup opens on the machine's own end of free spins (its EndOfFreeSpins state).
    /// </summary>
    public class DefaultEndFreeSpinPopupConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<FreeSpinEndPopupListener>().As<IFreeSpinEndPopupListener>().InstancePerLifetimeScope();
        }
    }
}
