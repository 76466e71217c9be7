/*
 * Keeps every slot 82 registration and then, after base.Load, makes Slot251FooterComponent the
 * footer and StaticLinesBetManager the game feature manager, one instance each per lifetime scope.
 */
using Autofac;

using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot251;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Provides dependencies for slot 251.
    /// </summary>
    public class Slot251BuilderModule : Slot82BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<Slot251FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<StaticLinesBetManager>()
                .As<GameFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }
}
