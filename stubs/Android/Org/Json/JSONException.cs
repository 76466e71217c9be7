// Stands in for Org.Json.JSONException: a JSON value missing or of another kind than asked for.
namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message)
        {
        }
    }
}
