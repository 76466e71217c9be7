/*
 * Deletes the current Windows device's standalone registration. It awaits the Windows
 * authentication context for the device identifiers, then reads the session token from the
 * authorization context, and sends both with the authenticator's client type to the mobile
 * registration service.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Standalone;
using UserService.Authentication;
using UserService.Authentication.Windows;
using UserService.Authorization;
using UserService.Logout;

namespace UserService.Registration.Standalone.Windows
{
    public class WindowsDeleteAccountStrategy : IDeleteAccountStrategy
    {
        private readonly IMobileUserRegistrationService _registrationService;
        private readonly IAuthenticationContextProvider<IWindowsAuthenticationContext> _authenticationContextProvider;
        /// <summary>
        /// Only this field supplies the session token. The authentication context carries only
        /// device identifiers.
        /// </summary>
        private readonly IAuthorizationContextProvider _authorizationContextProvider;

        public WindowsDeleteAccountStrategy(IMobileUserRegistrationService registrationService, IAuthenticationContextProvider<IWindowsAuthenticationContext> authenticationContextProvider, IAuthorizationContextProvider authorizationContextProvider)
        {
            _registrationService = registrationService;
            _authenticationContextProvider = authenticationContextProvider;
            _authorizationContextProvider = authorizationContextProvider;
        }

        public async Task Delete(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var authenticationContext = await _authenticationContextProvider.GetAuthenticationContext();
            var authorizationContext = _authorizationContextProvider.AuthorizationContext;
            // Unlike the Android and iOS delete strategies, this call passes Udid ahead of Guid.
            // That is the same order WindowsUserRegistrationStrategy uses for
            // RegistrationWindowsAsync, so keep the two calls aligned when changing either.
            await _registrationService.DeleteWindowsCredentialAsync(authenticator.ClientType, authenticationContext.Udid,
                authenticationContext.Guid, authenticationContext.IdForAdvertiser, authorizationContext.SessionToken.Value, cancellationToken);
        }
    }
}
