/*
 * An Authenticator for standalone users that carries a client type and passes null as the base's
 * second argument.
 */
using UserService.Authenticators;

namespace UserService.Registration.Standalone
{
    public class StandaloneUserAuthenticator : Authenticator
    {
        public StandaloneUserAuthenticator(string clientType) : base(clientType, null)
        {
        }
    }
}
