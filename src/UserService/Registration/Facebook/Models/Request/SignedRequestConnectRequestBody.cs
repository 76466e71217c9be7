/*
 * Data holder with one public string field for a signed request.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class SignedRequestConnectRequestBody
    {
        public string facebookSignedRequest;
    }
}
