using Autofac;
using TelmeRia.Shared.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Like ExtraWinPopupModule, for machines with their own big and mega win popups: the extra
    /// win controller is CustomExtraWinController.
    /// </summary>
    public class CustomExtraWinPopupModule : ExtraWinPopupModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterGeneric(typeof(ShowCustomExtraWinPopupController<>));
            builder.RegisterType<CustomExtraWinController>().As<IExtraWinController>().InstancePerLifetimeScope();
        }
    }
}
