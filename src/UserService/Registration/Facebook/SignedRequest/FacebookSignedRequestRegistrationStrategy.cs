/*
 * Registers a user from a Facebook signed request. Register sends the configured application name
 * and authenticator.Token to SignedRequestRegistration, then wraps the response's loginToken and
 * firstRegistration in a RegistrationResult.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authenticators;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.SignedRequest
{
    public class FacebookSignedRequestRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookSignedRequestRegistrationStrategy(IFacebookUserRegistrationService registrationService, FacebookRegistrationModuleConfig config)
        {
            _registrationService = registrationService;
            _config = config;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Any exception from the service propagates out of Register uncaught, and the
            // cancellation token is passed through unchanged.
            var response = await _registrationService.SignedRequestRegistration(_config.ApplicationName, authenticator.Token, cancellationToken);
            return new RegistrationResult(response.loginToken, response.firstRegistration);
        }
    }
}
