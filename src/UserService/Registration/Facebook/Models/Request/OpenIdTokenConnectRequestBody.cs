/*
 * Data holder carrying an OpenID token in a single public field.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class OpenIdTokenConnectRequestBody
    {
        public string facebookOpenIdToken;
    }
}
