/*
 * Holds one persisted login: the authenticator hash, the client type, and the session and refresh
 * tokens.
 */
using UserService.API.Login.Models;
using Token = UserService.API.Login.Models.Token;

namespace UserService.Authorization
{
	public class AuthorizationContext : IAuthorizationContext
	{
		public int AuthenticatorHash { get; set; }

		public string ClientType { get; set; }

		public Token SessionToken { get; set; }

		public Token RefreshToken { get; set; }
	}
}
