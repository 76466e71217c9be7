// Stands in for Com.Facebook.FacebookException: an error of the Facebook SDK.
namespace Com.Facebook
{
    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message) : base(message)
        {
        }
    }
}
