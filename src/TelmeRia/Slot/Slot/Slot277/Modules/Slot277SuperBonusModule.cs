/*
 * Registers the super bonus tooltip popup controller, which is created fresh on each resolve and
 * never disposed by the container, plus a per-scope data provider and popup component.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot277.SuperBonus;

namespace TelmeRia.Slot.Slot.Slot277.Modules
{
    public class Slot277SuperBonusModule: Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot277SuperBonusTooltipPopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot277SuperBonusDataProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277SuperBonusPopupComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
