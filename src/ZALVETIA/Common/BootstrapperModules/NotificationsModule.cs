using Autofac;
using Slots.Common.Notifications.Remote;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// Registers the notification services: the local ones, who the player is to the push
    /// service and its analytics, then the platform's Appboy push services.
    /// </summary>
    public abstract class NotificationsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterLocal(builder);
            builder.RegisterType<PushUserInfo>().SingleInstance();
            builder.RegisterType<PushNotificationAnalytics>().As<IPushNotificationAnalytics>().SingleInstance();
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
