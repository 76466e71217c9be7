/*
 * Authenticator subtype whose constructor passes client type and signed request to Authenticator
 * unchanged.
 */
using UserService.Authenticators;

namespace UserService.Registration.Facebook.SignedRequest
{
    public class FacebookSignedRequest : Authenticator
    {
        public FacebookSignedRequest(string clientType, string accessToken)
            : base(clientType, accessToken)
        {
        }
    }
}
