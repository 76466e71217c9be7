// Stands in for Com.Facebook.FacebookRequestError: why a Graph API request failed; status -1 when no connection was made.
namespace Com.Facebook
{
    public class FacebookRequestError : Java.Lang.Object
    {
        internal FacebookRequestError(int requestStatusCode, string errorMessage)
        {
            RequestStatusCode = requestStatusCode;
            ErrorMessage = errorMessage;
        }

        public int RequestStatusCode { get; }

        public string ErrorMessage { get; }
    }
}
