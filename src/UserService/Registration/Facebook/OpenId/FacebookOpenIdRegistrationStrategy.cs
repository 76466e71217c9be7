/*
 * Registers a user from an OpenID token. Register passes the configured application name and
 * authenticator.Token to OpenIdTokenRegistration, then wraps the response's loginToken and
 * firstRegistration in a RegistrationResult.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authenticators;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.OpenId
{
    public class FacebookOpenIdRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookOpenIdRegistrationStrategy(IFacebookUserRegistrationService registrationService, FacebookRegistrationModuleConfig config)
        {
            _registrationService = registrationService;
            _config = config;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Awaited without ConfigureAwait, so the continuation resumes on any captured context,
            // and the cancellation token goes straight to the service.
            var response = await _registrationService.OpenIdTokenRegistration(_config.ApplicationName, authenticator.Token, cancellationToken);
            return new RegistrationResult(response.loginToken, response.firstRegistration);
        }
    }
}
