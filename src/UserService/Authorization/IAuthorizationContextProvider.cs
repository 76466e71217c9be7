/*
 * Holds the current authorization context and reports whether a user is logged in, optionally for
 * a given authenticator and with session token validation; it also creates, resets and removes
 * context state.
 */
using UserService.API.Login.Models;

namespace UserService.Authorization
{
    public interface IAuthorizationContextProvider
    {
        IAuthorizationContext AuthorizationContext { get; set; }
        bool IsLoggedIn(bool validateSessionToken = false);
        bool IsLoggedIn(IAuthenticator authenticator, bool validateSessionToken = false);
        IAuthorizationContext CreateContext(int authenticatorHash, string clientType, Token sessionToken, Token refreshToken);
        void ResetSessionToken();
        void RemoveContext();
    }
}
