/*
 * Registers a user from an Apple identity token through the registration service, using the
 * configured application name. It turns the service response into a RegistrationResult that holds
 * the login token and the first-registration flag.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Login.LoginOverRegistration.Registration;
using UserService.Registration.Apple.HttpClient;

namespace UserService.Registration.Apple.IdToken
{
    public class AppleSignInRegistrationStrategy: IRegistrationStrategy
    {
        private readonly IAppleUserRegistrationService _registrationService;
        private readonly AppleRegistrationModuleConfig _config;

        public AppleSignInRegistrationStrategy(IAppleUserRegistrationService registrationService, AppleRegistrationModuleConfig config)
        {
            _registrationService = registrationService;
            _config = config;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var registration = await _registrationService.IdTokenRegistration(_config.ApplicationName, authenticator.Token, cancellationToken);
            // Both fields are copied exactly as the service returned them, with no extra checks
            // here.
            return new RegistrationResult(registration.loginToken, registration.firstRegistration);
        }
    }
}
