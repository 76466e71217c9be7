using Autofac;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// Registers the notification services: the local ones, then the platform's Appboy push
    /// services, which each platform supplies.
    /// </summary>
    public abstract class NotificationsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterLocal(builder);
            RegisterAppboyPlatform(builder);
        }

        /// <summary>
        /// Platforms add their local-notification processor here.
        /// </summary>
        protected virtual void RegisterLocal(ContainerBuilder builder)
        {
        }

        protected abstract void RegisterAppboyPlatform(ContainerBuilder builder);
    }
}
