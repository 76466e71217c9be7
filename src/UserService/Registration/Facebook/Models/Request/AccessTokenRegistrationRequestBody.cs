/*
 * Holds one public string field with the access token, nothing else.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class AccessTokenRegistrationRequestBody
    {
        public string facebookAccessToken;
    }
}
