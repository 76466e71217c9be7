/*
 * Adds the Android-specific user-service registrations to those of UserServiceCommonModule: login
 * tracking, advertising id, device info, the authentication context, and the standalone and
 * Facebook registration modules. The activity passed in is used only to build the
 * AdvertisingIdProvider, which is created once when Load runs rather than by the container.
 */
namespace BrivaRix.Android.CompositionModules
{
    using Autofac;

    using UserService.Android;
    using UserService.InstallationTracking;
    using UserService.Android.Authentication.Standalone;
    using UserService.Authentication;
    using UserService.Authentication.Android;
    using UserService.Registration.Standalone.Android;
    using UserService.Registration;
    using UserService.Registration.Facebook;
    using ZALVETIA.Common.BootstrapperModules;

    public class AndroidUserServiceModule : UserServiceCommonModule
    {
        private readonly global::Android.App.Activity _activity;

        public AndroidUserServiceModule(global::Android.App.Activity activity)
        {
            _activity = activity;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<TrackAndroidLogin>()
                   .As<ITrackLoginStrategy>().ExternallyOwned();

            // Registered as an instance, so every resolve returns this object, and ExternallyOwned
            // keeps the container from disposing it.
            builder.RegisterInstance(new AdvertisingIdProvider(_activity))
                .As<IAdvertisingIdProvider>().ExternallyOwned();

            builder.RegisterType<DeviceInfoProvider>().As<IAndroidDeviceInfoProvider>().ExternallyOwned();

            // Single instance, so all consumers share one authentication context provider.
            builder.RegisterType<AndroidAuthenticationContextProvider>()
                .As<IAuthenticationContextProvider<IAndroidAuthenticationContext>>().SingleInstance();

            builder.RegisterModule(
                new StandaloneRegistrationModule<AndroidUserRegistrationStrategy, AndroidDeleteAccountStrategy>());
            // BaseUrl is read from the base module when Load runs.
            builder.RegisterModule(new FacebookRegistrationModule(BaseUrl));
        }
    }
}
