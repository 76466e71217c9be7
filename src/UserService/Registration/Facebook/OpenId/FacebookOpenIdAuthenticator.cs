/*
 * Authenticator subtype adding nothing: its constructor hands client type and token straight to
 * Authenticator's constructor.
 */
using UserService.Authenticators;

namespace UserService.Registration.Facebook.OpenId
{
    public class FacebookOpenIdAuthenticator : Authenticator
    {
        public FacebookOpenIdAuthenticator(string clientType, string authenticationToken)
            : base(clientType, authenticationToken)
        {
        }
    }
}
