/*
 * Adds Android implementations to the shared notification registrations: a local notification
 * processor bound to the application context, and the Appboy push service wired to the hosting
 * activity. The activity passed to the constructor is captured and used when the container first
 * resolves these single instances.
 */
using Android.App;
using Autofac;
using BrivaRix.Android.Common.Notifications.Remote;
using ZALVETIA.Android.Common.Notifications.Remote;
using ZALVETIA.Common.BootstrapperModules;
using ZALVETIA.Common.Notifications.Remote;
using Slots.Android;
using Slots.Common;
using Slots.Common.Notifications.Remote.Appboy;
using Slots.Android.Notifications;
using Slots.Common.DeepLinks;
using Slots.Common.Notifications;
using Slots.Common.Notifications.Analytics;
using Slots.Common.Notifications.Local;
using Slots.Common.Notifications.Remote;
using BrivaRix.Android.Common.Notifications.Remote.Appboy;

namespace BrivaRix.Android.Common.CompositionModules
{
    public class AndroidNotificationsModule : NotificationsModule
    {
        protected readonly Activity _activity;
        
        public AndroidNotificationsModule(Activity activity)
        {
            _activity = activity;
        }

        protected override void RegisterLocal(ContainerBuilder builder)
        {
            // Base registrations run first, so the processor registered below is added after them;
            // with Autofac the last registration of a service becomes its default.
            base.RegisterLocal(builder);

            builder.Register<ILocalNotificationProcessor>(c =>
                new AndroidLocalNotificationProcessor(_activity.ApplicationContext, c.Resolve<ILocalNotificationErrorEventStream>()))
                .SingleInstance();
        }

        protected override void RegisterAppboyPlatform(ContainerBuilder builder)
        {
            // Settings are registered here because the push service below resolves
            // PushNotificationSettings; subclasses can override RegisterSettings to supply a
            // different settings type.
            RegisterSettings(builder);

            // The existing FirebaseCloudMessaging singleton is registered as it is, so the push
            // service receives that same object.
            builder.RegisterInstance(FirebaseCloudMessaging.Instance);

            builder.Register<IAppboyPushNotificationService>(c =>
                        new AndroidAppboyPushNotificationService(_activity,
                            c.Resolve<PushNotificationSettings>(), 
                            c.Resolve<AndroidEventAggregator>(),
                            c.Resolve<IEventAggregator>(),
                            c.Resolve<PushUserInfo>(),
                            c.Resolve<RootEventAggregator>(),
                            c.Resolve<IPushNotificationAnalytics>(),
                            c.Resolve<IGameSession>(),
                            c.Resolve<IDeepLinkHandler>(),
                            c.Resolve<FirebaseCloudMessaging>()))
                .SingleInstance();
        }

        protected virtual void RegisterSettings(ContainerBuilder builder)
        {
            builder.RegisterType<Notifications.AndroidAppBoyNotificationSettings>()
                .As<PushNotificationSettings>()
                .SingleInstance();
        }
    }
}
