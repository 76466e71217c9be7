/*
 * Deletes the current iOS device's standalone registration. It awaits the iOS authentication
 * context for the device identifiers, then reads the session token from the authorization context,
 * and sends both with the authenticator's client type to the mobile registration service.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Ios;
using UserService.Authorization;
using UserService.Logout;

namespace UserService.Registration.Standalone.Ios
{
    /// <summary>
    /// This is the iOS counterpart of the Android delete strategy. IdForVendor takes the place of
    /// AndroidId.
    /// </summary>
    public class IosDeleteAccountStrategy : IDeleteAccountStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IIosAuthenticationContext> _iosAuthenticationContext;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;

        public IosDeleteAccountStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IIosAuthenticationContext> iosAuthenticationContext, IAuthorizationContextProvider authorizationContextProvider)
        {
            _registrationService = registrationService;
            _iosAuthenticationContext = iosAuthenticationContext;
            _authorizationContextProvider = authorizationContextProvider;
        }

        public async Task Delete(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // This is the same provider type that IosUserRegistrationStrategy reads, so deletion
            // names the device by the Guid, IdForVendor and IdForAdvertiser fields that
            // registration sent.
            var iosAuthenticationContext = await _iosAuthenticationContext.GetAuthenticationContext();
            var authorizationContext = _authorizationContextProvider.AuthorizationContext;
            // SessionToken.Value is dereferenced here, so deletion relies on an existing session.
            // Registration does not.
            await _registrationService.DeleteAppleCredentialAsync(authenticator.ClientType, iosAuthenticationContext.Guid, iosAuthenticationContext.IdForVendor, iosAuthenticationContext.IdForAdvertiser, authorizationContext.SessionToken.Value, cancellationToken);
        }
    }
}
