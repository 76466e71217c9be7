/*
 * Authenticator for an Apple identity token, built from a client type and the token string.
 */
namespace UserService.Registration.Apple.IdToken
{
    public class AppleIdToken : Authenticators.Authenticator
    {
        public AppleIdToken(string clientType, string accessToken)
            : base(clientType, accessToken)
        {
        }
    }
}
