/*
 * Registers an iOS device as a standalone user. It awaits the iOS authentication context and sends
 * its Guid, IdForVendor and IdForAdvertiser with the authenticator's client type to the mobile
 * registration service. It then maps the response into a RegistrationResult. No authorization
 * context or session token is involved.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Ios;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Registration.Standalone.Ios
{
    public class IosUserRegistrationStrategy : IRegistrationStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IIosAuthenticationContext> _iosAuthenticationContextProvider;

        public IosUserRegistrationStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IIosAuthenticationContext> iosAuthenticationContextProvider)
        {
            _registrationService = registrationService;
            _iosAuthenticationContextProvider = iosAuthenticationContextProvider;
        }

        public async Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var iosAuthenticationContext = await _iosAuthenticationContextProvider.GetAuthenticationContext();
            // The argument order is client type, Guid, IdForVendor, IdForAdvertiser, the same
            // order the iOS delete call uses.
            var registrationResponse = await _registrationService.RegistrationAppleAsync(authenticator.ClientType, iosAuthenticationContext.Guid, iosAuthenticationContext.IdForVendor, iosAuthenticationContext.IdForAdvertiser, cancellationToken);
            // Only loginToken and firstRegistration reach the result. Other response fields are
            // discarded.
            return new RegistrationResult(registrationResponse.loginToken, registrationResponse.firstRegistration);
        }
    }
}
