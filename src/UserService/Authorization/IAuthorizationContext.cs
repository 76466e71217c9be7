/*
 * Stored login state: the hash of the authenticator used, its client type, and the session and
 * refresh tokens.
 */
using UserService.API.Login.Models;

namespace UserService.Authorization
{
    public interface IAuthorizationContext
    {
        int AuthenticatorHash { get; }
        string ClientType { get; set; }
        Token SessionToken { get; }
        Token RefreshToken { get; }
    }
}
