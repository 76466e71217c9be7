/*
 * Base for authenticators that carry a client type and an access token, with a hash built from
 * both.
 */
using ClientLibraries.Common.Extensions;

namespace UserService.Authenticators
{
    public abstract class Authenticator : IAuthenticator
    {
        public string Token { get; }
        public string ClientType { get; }

        protected Authenticator(string clientType, string accessToken)
        {
            Token = accessToken;
            ClientType = clientType;
        }

        /// <summary>
        /// Folds three hashes together using multiply-by-397 and XOR: the concrete type name, then
        /// the client type, then the token, where a null value contributes 0.
        /// </summary>
        public int GetPersistentHash() => (GetType().Name.GetPersistentHash()*397 ^ (ClientType?.GetPersistentHash() ?? 0))*397 ^ (Token?.GetPersistentHash() ?? 0);
    }
}
