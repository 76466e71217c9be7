// Stands in for Com.Facebook.GraphResponse: the answer to a Graph API request, or its error.
namespace Com.Facebook
{
    public class GraphResponse : Java.Lang.Object
    {
        internal GraphResponse(FacebookRequestError error)
        {
            Error = error;
        }

        public FacebookRequestError Error { get; }

        public string RawResponse => null;

        public Org.Json.JSONObject JSONObject => null;
    }
}
