/*
 * Registers an Android device as a standalone user. It awaits the Android authentication context
 * and sends its Guid, AndroidId and IdForAdvertiser with the authenticator's client type to the
 * mobile registration service. It then turns the response into a RegistrationResult. No
 * authorization context or session token is involved.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Android;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Registration.Standalone.Android
{
    public class AndroidUserRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IAndroidAuthenticationContext> _authenticationContextProvider;

        public AndroidUserRegistrationStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IAndroidAuthenticationContext> authenticationContextProvider)
        {
            _registrationService = registrationService;
            _authenticationContextProvider = authenticationContextProvider;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var authenticationContext = await _authenticationContextProvider.GetAuthenticationContext();
            // The argument order here is client type, Guid, AndroidId, IdForAdvertiser, which is
            // the same order the Android delete call uses.
            var registrationResponse = await _registrationService.RegistrationAndroidAsync(authenticator.ClientType, authenticationContext.Guid, authenticationContext.AndroidId, authenticationContext.IdForAdvertiser, cancellationToken);
            // Only loginToken and firstRegistration are carried into the result. Any other fields
            // in the response are dropped.
            return new RegistrationResult(registrationResponse.loginToken, registrationResponse.firstRegistration);
        }
    }
}
