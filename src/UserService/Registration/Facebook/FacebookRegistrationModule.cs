using Autofac;
using Facebook.Common;
using GartaVan;
using Melretix.Api.Http;
using Telrania.Serialization;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Facebook.AccessToken;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook
{
    /// <summary>
    /// Gives the registration facade the Facebook access-token registration, retried on Facebook API
    /// errors, and connect for FacebookAccessToken (the token the Android Facebook SDK signs in with), on
    /// the Facebook user-registration service at the user service's base URL. The application the
    /// service's paths name is the Facebook app's namespace. The facade, the HTTP service, the
    /// formatter and the retry policy are registered by the common user-service module.
    /// </summary>
    public class FacebookRegistrationModule : Module
    {
        private readonly string _baseUrl;

        public FacebookRegistrationModule(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => new FacebookRegistrationModuleConfig { ApplicationName = c.Resolve<FacebookSettings>().AppNamespace }).SingleInstance();
            builder.Register<IFacebookUserRegistrationService>(c => new FacebookUserRegistrationServiceApi(_baseUrl, c.Resolve<IHttpService>(), c.Resolve<IDtoFormatter>())).SingleInstance();
            builder.RegisterType<FacebookAccessTokenRegistrationStrategy>();
            builder.RegisterType<FacebookAccessTokenConnectStrategy>();

            builder.RegisterDecorator<IRegistrationFacade>((context, parameters, registrationFacade) =>
            {
                registrationFacade.SetRegistrationStrategy<FacebookAccessToken>(new FacebookAccessTokenRegistrationStrategyExecutionPolicyDecorator(
                    context.Resolve<FacebookAccessTokenRegistrationStrategy>(), context.Resolve<IRetryPolicy>()));
                registrationFacade.SetConnectStrategy<FacebookAccessToken>(context.Resolve<FacebookAccessTokenConnectStrategy>());
                return registrationFacade;
            });
        }
    }
}
