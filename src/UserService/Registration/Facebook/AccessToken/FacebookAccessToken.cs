/*
 * Authenticator subtype whose constructor forwards client type and access token unchanged to
 * Authenticator.
 */
using UserService.Authenticators;

namespace UserService.Registration.Facebook.AccessToken
{
    public class FacebookAccessToken : Authenticator
    {
        public FacebookAccessToken(string clientType, string accessToken) : base(clientType, accessToken)
        {
        }
    }
}
