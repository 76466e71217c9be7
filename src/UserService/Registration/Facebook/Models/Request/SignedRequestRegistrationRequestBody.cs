/*
 * Single public string field holding the signed request, with no behavior.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class SignedRequestRegistrationRequestBody
    {
        public string facebookSignedRequest;
    }
}
