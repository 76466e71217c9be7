// Stands in for Com.Facebook.GraphRequest: a Graph API request. The Graph API cannot be reached from the device: an
// executed request is answered, on another thread, with a connection error (without a token, an auth error); only
// "me" with the current token is answered, by the signed-in device account: its id, name and granted permissions.
using System.Linq;
using System.Threading.Tasks;
using Android.OS;

namespace Com.Facebook
{
    public class GraphRequest : Java.Lang.Object
    {
        private readonly AccessToken _accessToken;
        private readonly System.Action<GraphResponse> _complete;

        public GraphRequest(AccessToken accessToken, string graphPath, Bundle parameters, HttpMethod httpMethod, ICallback callback)
            : this(accessToken, graphPath, parameters, httpMethod, r => callback?.OnCompleted(r))
        {
        }

        private GraphRequest(AccessToken accessToken, string graphPath, Bundle parameters, HttpMethod httpMethod, System.Action<GraphResponse> complete)
        {
            _accessToken = accessToken;
            GraphPath = graphPath;
            Parameters = parameters ?? new Bundle();
            HttpMethod = httpMethod;
            _complete = complete;
        }

        public string GraphPath { get; }

        public HttpMethod HttpMethod { get; }

        public Bundle Parameters { get; }

        public string Version { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) =>
            new GraphRequest(accessToken, "me", null, HttpMethod.Get, r => callback?.OnCompleted(r.JSONObject, r));

        public static GraphRequest NewMyFriendsRequest(AccessToken accessToken, IGraphJSONArrayCallback callback) =>
            new GraphRequest(accessToken, "me/friends", null, HttpMethod.Get, r => callback?.OnCompleted(null, r));

        public static GraphRequest NewGraphPathRequest(AccessToken accessToken, string graphPath, ICallback callback) =>
            new GraphRequest(accessToken, graphPath, null, HttpMethod.Get, callback);

        /// <summary>
        /// The fields parameter is never read: the answer for me always carries id, name,
        /// first_name and permissions, whereas the Graph API returns only the fields asked for, or
        /// just id and name by default.
        /// </summary>
        public Task ExecuteAsync() => Task.Run(() => _complete(_accessToken == null
            ? new GraphResponse(new FacebookRequestError(401, "An active access token must be used to query information about the current user."))
            : GraphPath == "me" && _accessToken == AccessToken.CurrentAccessToken
                ? new GraphResponse(new System.Text.Json.Nodes.JsonObject
                {
                    ["id"] = AccessToken.AccountId,
                    ["name"] = AccessToken.AccountName,
                    ["first_name"] = AccessToken.AccountName.Split(' ')[0],
                    ["permissions"] = new System.Text.Json.Nodes.JsonObject
                    {
                        ["data"] = new System.Text.Json.Nodes.JsonArray(_accessToken.Permissions
                            .Select(p => (System.Text.Json.Nodes.JsonNode) new System.Text.Json.Nodes.JsonObject { ["permission"] = p, ["status"] = "granted" })
                            .ToArray()),
                    },
                }.ToJsonString())
                : new GraphResponse(new FacebookRequestError(-1, "Could not connect to graph.facebook.com"))));

        public interface ICallback : Android.Runtime.IJavaObject
        {
            void OnCompleted(GraphResponse response);
        }

        public interface IGraphJSONObjectCallback : Android.Runtime.IJavaObject
        {
            void OnCompleted(Org.Json.JSONObject obj, GraphResponse response);
        }

        public interface IGraphJSONArrayCallback : Android.Runtime.IJavaObject
        {
            void OnCompleted(Org.Json.JSONArray objects, GraphResponse response);
        }
    }
}
