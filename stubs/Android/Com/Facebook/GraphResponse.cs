// Stands in for Com.Facebook.GraphResponse: the answer to a Graph API request, or its error.
namespace Com.Facebook
{
    public class GraphResponse : Java.Lang.Object
    {
        internal GraphResponse(FacebookRequestError error)
        {
            Error = error;
        }

        internal GraphResponse(string json)
        {
            RawResponse = json;
            JSONObject = new Org.Json.JSONObject(json);
        }

        public FacebookRequestError Error { get; }

        public string RawResponse { get; }

        public Org.Json.JSONObject JSONObject { get; }
    }
}
