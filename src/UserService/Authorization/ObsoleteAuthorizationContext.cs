/*
 * Context shape holding both tokens as plain strings rather than Token objects, alongside hash and
 * client type.
 */
namespace UserService.Authorization
{
    public class ObsoleteAuthorizationContext
    {
        public int AuthenticatorHash { get; set; }
        public string ClientType { get; set; }
        public string SessionToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
