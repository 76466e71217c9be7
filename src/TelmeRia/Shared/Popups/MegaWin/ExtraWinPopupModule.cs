using Autofac;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// The extra win popups a machine shows itself at the end of a spin: the big, mega and super
    /// win popups through ExtraWinComponent, the rate-us and the free double XP popups.
    /// </summary>
    public class ExtraWinPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(ShowExtraWinPopupController<>));
            builder.RegisterType<ExtraWinController>().As<IExtraWinController>().InstancePerLifetimeScope();
            builder.RegisterType<ExtraWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExtraWinAfterBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NewRateUsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ShowFreeDoubleXpComponent>().InstancePerLifetimeScope();
        }
    }
}
