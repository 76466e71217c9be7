/*
 * Single public string field holding the OpenID token, with no behavior.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class OpenIdTokenRegistrationRequestBody
    {
        public string facebookOpenIdToken;
    }
}
