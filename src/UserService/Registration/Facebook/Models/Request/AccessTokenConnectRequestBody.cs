/*
 * Data holder with one public string field for an access token.
 */
namespace UserService.Registration.Facebook.Models.Request
{
    internal class AccessTokenConnectRequestBody
    {
        public string facebookAccessToken;
    }
}
