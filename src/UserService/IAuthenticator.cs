/*
 * Login credentials: token, client type and a hash that stays the same across runs.
 */
namespace UserService
{
    public interface IAuthenticator
    {
        string Token { get; }
        string ClientType { get; }
        int GetPersistentHash();
    }
}
