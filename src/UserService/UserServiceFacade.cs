/*
 * Public entry point that guards user operations and forwards them. Login and relogin go straight
 * to the login flow. User info, connect evaluation, connect and external-user connect first
 * require a logged-in state, checked without validating the session token. Account deletion
 * requires a login under the same authenticator, then runs the logout flow, which deletes the
 * account and clears the local context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Login;
using UserService.API.Login.Models;
using UserService.API.Registration.External;
using UserService.Authorization;
using UserService.Connect;
using UserService.Login;
using UserService.Logout;

namespace UserService
{
    public class UserServiceFacade : IUserServiceFacade
    {
        private readonly IAuthorizationContextProvider _authorizationContextProvider;
        private readonly ILoginFlow _loginFlow;
        private readonly IConnectFlow _connectFlow;
        private readonly ILogoutFlow _logoutFlow;
        private readonly IUserInfoService _userInfoService;
        private readonly IExternalUserRegistrationApiService _externalUserRegistrationApiService;



        public UserServiceFacade(
            IAuthorizationContextProvider authorizationContextProvider,
            IUserInfoService userInfoService,
            ILoginFlow loginFlow,
            IConnectFlow connectFlow,
            ILogoutFlow logoutFlow,
            IExternalUserRegistrationApiService externalUserRegistrationApiService
        )
        {
            _authorizationContextProvider = authorizationContextProvider;
            _loginFlow = loginFlow;
            _connectFlow = connectFlow;
            _logoutFlow = logoutFlow;
            _externalUserRegistrationApiService = externalUserRegistrationApiService;

            _userInfoService = userInfoService;
        }


        public async Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Returns true only when this login made the account's first registration; false also
            // covers an already valid session.
            return await _loginFlow.Login(authenticator, cancellationToken);
        }

        public async Task ReloginAsync(CancellationToken cancellationToken)
        {
            await _loginFlow.ReloginAsync(cancellationToken);
        }

        public async Task<UserResponse> GetUserInfoAsync(CancellationToken cancellationToken)
        {
            // Fails fast with InvalidOperationException before any request is sent.
            EnsureUserIsLoggedIn();
            return await _userInfoService.GetUserInfoAsync(cancellationToken);
        }

        public async Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator connectingAccountAuthenticator,
            CancellationToken cancellationToken)
        {
            EnsureUserIsLoggedIn();
            return await _connectFlow.EvaluateConnect(connectingAccountAuthenticator, cancellationToken);
        }

        public async Task Connect(IAuthenticator connectingAccountAuthenticator, CancellationToken cancellationToken)
        {
            EnsureUserIsLoggedIn();
            await _connectFlow.Connect(connectingAccountAuthenticator, cancellationToken);
        }

        public async Task ConnectExternalUser(string externalId, CancellationToken cancellationToken)
        {
            EnsureUserIsLoggedIn();
            // The external id is passed through unchecked to the registration API service.
            await _externalUserRegistrationApiService.ConnectAsync(externalId, cancellationToken);
        }

        public async Task DeleteAccount(IAuthenticator deletingAccountAuthenticator,
            CancellationToken cancellationToken)
        {
            // validateSessionToken: false lets an expired session pass; only deletion passes an
            // authenticator to this check.
            if (!_authorizationContextProvider.IsLoggedIn(deletingAccountAuthenticator, validateSessionToken: false))
            {
                throw new InvalidOperationException(
                    "You should be logged in under the same authenticator to Delete Account");
            }

            // Deletion goes through the logout flow, which calls the delete strategy before
            // removing the context.
            await _logoutFlow.Logout(deletingAccountAuthenticator, cancellationToken);
        }

        private void EnsureUserIsLoggedIn()
        {
            // Only checks for a stored login; an expired session token is not rejected here.
            if (!_authorizationContextProvider.IsLoggedIn(validateSessionToken: false))
            {
                throw new InvalidOperationException("You should be logged in to perform this operation");
            }
        }
    }
}
