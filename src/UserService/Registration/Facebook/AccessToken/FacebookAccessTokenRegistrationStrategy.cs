/*
 * Registration strategy for Facebook access tokens: sends the authenticator's token, with the
 * configured application name, to AccessTokenRegistration and wraps the reply. Unlike connect, it
 * needs no session token.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.AccessToken
{
    public class FacebookAccessTokenRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookAccessTokenRegistrationStrategy(IFacebookUserRegistrationService registrationService, FacebookRegistrationModuleConfig config)
        {
            _registrationService = registrationService;
            _config = config;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var response = await _registrationService.AccessTokenRegistration(_config.ApplicationName, authenticator.Token, cancellationToken);
            // The login token and first-registration flag from the service reply become the
            // RegistrationResult's two constructor arguments.
            return new RegistrationResult(response.loginToken, response.firstRegistration);
        }
    }
}
