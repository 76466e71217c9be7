/*
 * Wires the shared user-service client into an Autofac container, all as singletons. Anonymous API
 * calls go through one logging HTTP service, while user info and external registration go through
 * the authorized decorator, which reaches the session through the authorization facade. The
 * refresh-last-session and login-over-registration strategies are each registered once as their
 * concrete type and again behind their interface, wrapped in the retry policy decorator.
 * SetBaseUrl must run before the container is built, since Load reads the URL once.
 */
using Autofac;
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.TimeZoneFormatter;
using GartaVan;
using Melretix.Api.Http;
using Telrania.Serialization;
using UserService;
using UserService.API.InstallationTrackingService;
using UserService.API.Login;
using UserService.API.Registration.External;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authorization;
using UserService.Connect;
using UserService.GartaVan.Logging;
using UserService.Login;
using UserService.Login.LoginOverRegistration;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Login.RefreshLastSession;
using UserService.Logout;
using UserService.Observers;

namespace ZALVETIA.Common.BootstrapperModules
{
    /// <summary>
    /// Registers the user-service client that every platform shares: the API services on the base
    /// URL, the stored session, login over registration, connect, logout and the facade. The
    /// platform module adds its login tracking, device info, advertising id and registration
    /// strategies; the persistent storage comes from the bootstrapper.
    /// </summary>
    public class UserServiceCommonModule : Module, IUserServiceModule
    {
        /// <summary>
        /// Passed with the session token header to UserServiceConfig in Load; being public
        /// constants, their values are compiled into any code that reads them.
        /// </summary>
        public const string AuthorizationContextStorageKey = "UserServiceAuthorizationContext";
        public const string DeviceGuidStorageKey = "UserServiceDeviceGuid";

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(UserServiceCommonModule));

        /// <summary>
        /// Null until SetBaseUrl is called; Load copies whatever it holds at that moment.
        /// </summary>
        protected string BaseUrl { get; private set; }

        public void SetBaseUrl(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Copied into a local so the registration lambdas below capture the value present when
            // Load runs; a later SetBaseUrl doesn't reach services already registered, and a URL
            // never set leaves them with null.
            var baseUrl = BaseUrl;

            builder.RegisterInstance(new UserServiceConfig(AuthorizationContextStorageKey, DeviceGuidStorageKey, AuthorizedHttpServiceDecorator.SessionTokenHeader));
            builder.RegisterType<XLogAdapter>().As<ILogger>().SingleInstance();
            builder.RegisterType<StandardTimeZoneFormatter>().As<ITimeZoneFormatter>().SingleInstance();
            builder.RegisterType<JsonDtoFormatter>().As<IDtoFormatter>().SingleInstance();
            // Every client shares this one logging decorator over a plain HttpService; the
            // authorized decorator below wraps this same instance, so authorized calls are logged
            // too.
            builder.Register<IHttpService>(c => new LoggingHttpServiceDecorator(new HttpService(), c.Resolve<ILogger>())).SingleInstance();
            builder.Register<IRetryPolicy>(c => new ProgressiveDelayRetryPolicy()).SingleInstance();
            // The app fills the client details (version, language, link...) before it logs in.
            builder.RegisterType<ClientInfo>().AsSelf().As<IClientInfo>().SingleInstance();

            builder.RegisterType<AuthorizationContextProvider>().As<IAuthorizationContextProvider>().SingleInstance();
            builder.RegisterType<DeviceGuidProvider>().As<IDeviceGuidProvider>().SingleInstance();

            // These three services get the plain logging IHttpService, not the authorized
            // decorator.
            builder.Register<ILoginService>(c => new LoginServiceApi(baseUrl, c.Resolve<IHttpService>(), c.Resolve<IDtoFormatter>())).SingleInstance();
            builder.Register<IMobileUserRegistrationService>(c => new MobileUserRegistrationServiceApi(baseUrl, c.Resolve<IHttpService>(), c.Resolve<IDtoFormatter>())).SingleInstance();
            builder.Register<IInstallationTrackingService>(c => new InstallationTrackingServiceApi(baseUrl, c.Resolve<IHttpService>(), c.Resolve<IDtoFormatter>())).SingleInstance();

            // The session refresh behind authorized calls is tried once; the login flow retries it.
            builder.RegisterType<RefreshLastSessionStrategy>().SingleInstance();
            builder.Register<IAuthorizationFacade>(c => new AuthorizationFacade(c.Resolve<IAuthorizationContextProvider>(), c.Resolve<RefreshLastSessionStrategy>())).SingleInstance();
            // Registered only as its concrete type, so IHttpService still resolves to the logging
            // service; the API services that need a session ask for this class by name.
            builder.Register(c => new AuthorizedHttpServiceDecorator(c.Resolve<IHttpService>(), c.Resolve<IAuthorizationFacade>())).SingleInstance();
            builder.Register<IUserInfoService>(c => new UserInfoServiceApi(baseUrl, c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>())).SingleInstance();
            builder.Register<IExternalUserRegistrationApiService>(c => new ExternalUserRegistrationApiService(baseUrl, c.Resolve<AuthorizedHttpServiceDecorator>(), c.Resolve<IDtoFormatter>())).SingleInstance();

            builder.RegisterType<RegistrationFacade>().As<IRegistrationFacade>().SingleInstance();
            builder.RegisterType<LoginOverRegistrationStrategy>().SingleInstance();
            // Wraps the very singleton the authorization facade holds in the shared retry policy;
            // anything resolving the interface gets the retrying view.
            builder.Register<IRefreshLastSessionStrategy>(c => new RefreshLastSessionExecutionPolicyDecorator(c.Resolve<RefreshLastSessionStrategy>(), c.Resolve<IRetryPolicy>())).SingleInstance();
            builder.Register<ILoginOverRegistrationStrategy>(c => new LoginOverRegistrationExecutionPolicyDecorator(c.Resolve<LoginOverRegistrationStrategy>(), c.Resolve<IRetryPolicy>())).SingleInstance();
            // The observer only logs: success at info, failure at warn with the exception.
            builder.Register<IInstallationTrackingObserver>(c => new DefaultInstallationTrackingObserver(
                () => Log.Info("Login tracked"),
                e => Log.Warn("Login tracking failed", e))).SingleInstance();

            // Autofac builds these through their constructors, so any strategy interface they take
            // resolves to the retry-wrapped registration above.
            builder.RegisterType<DefaultLoginFlow>().As<ILoginFlow>().SingleInstance();
            builder.RegisterType<DefaultConnectFlow>().As<IConnectFlow>().SingleInstance();
            builder.RegisterType<DefaultLogoutFlow>().As<ILogoutFlow>().SingleInstance();
            builder.RegisterType<UserServiceFacade>().As<IUserServiceFacade>().SingleInstance();
        }
    }
}
