/*
 * Deletes the current Android device's standalone registration. It awaits the Android
 * authentication context for the device identifiers, then reads the session token from the
 * authorization context, and passes both to the mobile registration service. The authenticator
 * supplies only the client type.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Android;
using UserService.Authorization;
using UserService.Logout;

namespace UserService.Registration.Standalone.Android
{
    /// <summary>
    /// This is the Android implementation of IDeleteAccountStrategy. Unlike registration, it also
    /// needs an authorization context.
    /// </summary>
    public class AndroidDeleteAccountStrategy : IDeleteAccountStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IAndroidAuthenticationContext> _authenticationContextProvider;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;

        public AndroidDeleteAccountStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IAndroidAuthenticationContext> authenticationContextProvider, IAuthorizationContextProvider authorizationContextProvider)
        {
            _registrationService = registrationService;
            _authenticationContextProvider = authenticationContextProvider;
            _authorizationContextProvider = authorizationContextProvider;
        }

        public async Task Delete(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // This is the same provider type that AndroidUserRegistrationStrategy reads, so
            // deletion identifies the device by the same Guid, AndroidId and IdForAdvertiser
            // fields that registration sent.
            var authenticationContext = await _authenticationContextProvider.GetAuthenticationContext();
            var authorizationContext = _authorizationContextProvider.AuthorizationContext;
            // SessionToken.Value is read here, so this call relies on an established session. The
            // registration path sends no token.
            await _registrationService.DeleteAndroidCredentialAsync(authenticator.ClientType, authenticationContext.Guid, authenticationContext.AndroidId, authenticationContext.IdForAdvertiser, authorizationContext.SessionToken.Value, cancellationToken);
        }
    }
}
