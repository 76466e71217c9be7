/*
 * Adds the Android Facebook registrations in Autofac on top of those made by FacebookModuleBase.
 * AndroidFacebook is a single instance built from the activity, lifecycle, settings, API and
 * app-events services. IFacebook wraps it first in FacebookActiveObjectDecorator with the given
 * scheduler and then in FacebookFacade. AndroidFacebookSettings is rebuilt from the shared
 * FacebookSettings on each resolution, because that registration has no lifetime set and Autofac
 * defaults to one instance per dependency.
 */
namespace BrivaRix.Android.CompositionModules
{
    using System.Threading.Tasks;

    using Autofac;

    using ZALVETIA.Common.CompositionModules;

    using Facebook.Common;
    using Facebook.XA;

    using Slots.Common.Authentication.SocialNetwork;
    using Slots.Common.Config;

    public class AndroidFacebookModule : FacebookModuleBase
    {
        /// <summary>
        /// Passed to FacebookActiveObjectDecorator; the module itself never schedules work on it.
        /// </summary>
        private readonly TaskScheduler _scheduler;

        public AndroidFacebookModule(TaskScheduler scheduler, IDynamicConfig dynamicConfig)
            : base(dynamicConfig)
        {
            _scheduler = scheduler;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // ExternallyOwned means the container never disposes these instances; a new one is
            // created on each resolution.
            builder.RegisterType<DefaultSocialNetworkTrackingController>()
                   .As<ISocialNetworkTrackingController>().ExternallyOwned();

            builder.RegisterType<AndroidFacebookApi>()
                .As<IFacebookApi>()
                .SingleInstance();

            // Single instance, so every IFacebook and every direct AndroidFacebook resolve share
            // this one object.
            builder.Register(c =>
                                 new AndroidFacebook(
                                     c.Resolve<global::Android.App.Activity>(),
                                     c.Resolve<IActivityLifecycle>(),
                                     c.Resolve<AndroidFacebookSettings>(),
                                     c.Resolve<IFacebookApi>(), c.Resolve<IAppEvents>()))
                   .SingleInstance();

            builder.Register(c => new FacebookFacade(new FacebookActiveObjectDecorator(c.Resolve<AndroidFacebook>(), _scheduler)))
                .As<IFacebook>()
                .SingleInstance();

            builder.Register(c =>
            {
                FacebookSettings facebookSettings = c.Resolve<FacebookSettings>();
                // The DataProcessingOptions constructor is marked obsolete, hence the suppressed
                // warning 618. It gets an empty array and zeros, and the share dialog mode is
                // fixed to automatic.
                return new AndroidFacebookSettings(
                    facebookSettings.AppId,
                    facebookSettings.AppNamespace,
                    facebookSettings.ApiVersion,
                    facebookSettings.Timeout,
                    facebookSettings.FriendsLimit,
#pragma warning disable 618
                    new DataProcessingOptions(new string[0], 0, 0),
#pragma warning restore 618
                    facebookSettings.ClientToken,
                    facebookSettings.EnforceSessionChecking,
                    Facebook.XA.Enumerations.ShareDialogMode.Automatic);
            });

            // A new AndroidAppEvents is created for each dependency, including the one
            // AndroidFacebook receives.
            builder.RegisterType<AndroidAppEvents>().As<IAppEvents>().ExternallyOwned();
        }
    }
}
