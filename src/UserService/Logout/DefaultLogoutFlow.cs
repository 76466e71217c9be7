/*
 * Logs out by deleting the account through the strategy registered for the authenticator's type,
 * then removing the local authorization context.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authorization;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Logout
{
    public class DefaultLogoutFlow : ILogoutFlow
    {
        private readonly IAuthorizationContextProvider _authorizationContextProvider;
        private readonly IRegistrationFacade _registrationFacade;

        public DefaultLogoutFlow(IAuthorizationContextProvider authorizationContextProvider,
            IRegistrationFacade registrationFacade
        )
        {
            _authorizationContextProvider = authorizationContextProvider;
            _registrationFacade = registrationFacade;
        }

        public async Task Logout(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            await _registrationFacade.DeleteAccount(authenticator, cancellationToken);
            // Runs only after deletion succeeds; if deletion throws, the local context and tokens
            // stay in place.
            _authorizationContextProvider.RemoveContext();
        }
    }
}
