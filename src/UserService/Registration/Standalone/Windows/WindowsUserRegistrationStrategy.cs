/*
 * Registers a Windows device as a standalone user. It awaits the Windows authentication context
 * and sends its Udid, Guid and IdForAdvertiser with the authenticator's client type to the mobile
 * registration service. It then maps the response into a RegistrationResult. No authorization
 * context or session token is used.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Windows;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Registration.Standalone.Windows
{
    public class WindowsUserRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IWindowsAuthenticationContext> _windowsAuthenticationContextProvider;

        public WindowsUserRegistrationStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IWindowsAuthenticationContext> windowsAuthenticationContextProvider)
        {
            _registrationService = registrationService;
            _windowsAuthenticationContextProvider = windowsAuthenticationContextProvider;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var authenticationContext = await _windowsAuthenticationContextProvider.GetAuthenticationContext();
            // Udid comes before Guid here, which differs from the Android and iOS calls. The
            // Windows delete call uses the same order, so the two should change together.
            var registrationResponse = await _registrationService.RegistrationWindowsAsync(authenticator.ClientType, 
                authenticationContext.Udid, authenticationContext.Guid, 
                authenticationContext.IdForAdvertiser, cancellationToken);
            // Only loginToken and firstRegistration are copied into the result. Any other response
            // fields are dropped.
            return new RegistrationResult(registrationResponse.loginToken, registrationResponse.firstRegistration);
        }
    }
}
