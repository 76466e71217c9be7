/*
 * Autofac module for slot machine 116 that reuses every registration of Slot94BuilderModule and
 * then replaces the graphics params, the footer and the two dancer components with Slot116
 * versions. It also adds a static-lines bet manager and a total-win animation, each per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot116;
using TelmeRia.Slot.Slot.Slot116.Footer;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot116BuilderModule : Slot94BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The Slot94 registrations load first, so the mappings that follow take precedence for
            // the same services.
            base.Load(builder);

            //System
            builder.RegisterType<Slot116SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot116FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope().AsSelf();
            
            //Common
            builder.RegisterType<Slot116OrdinaryDancersComponent>().As<OrdinaryDancersComponent>()
                .InstancePerLifetimeScope();
            // Both dancer types are mapped to their base classes, so code that requests
            // OrdinaryDancersComponent or FreeSpinsDancersComponent gets the Slot116 versions.
            builder.RegisterType<Slot116FreeSpinDancersComponent>().As<FreeSpinsDancersComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            
        }
    }
}
