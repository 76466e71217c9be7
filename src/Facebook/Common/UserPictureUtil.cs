/*
 * Formats a Graph picture URL with the size and access token as query values, none of them
 * escaped.
 */
namespace Facebook.Common
{
    public static class UserPictureUtil
    {
        public static string GetAuthenticatedUserPictureUri(string accessToken, string userId, int width, int height)
        {
            return string.Format("https://graph.facebook.com/{0}/picture?width={1}&height={2}&access_token={3}",
                userId, width, height, accessToken);
        }
    }
}
