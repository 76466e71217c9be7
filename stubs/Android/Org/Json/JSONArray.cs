// Stands in for Org.Json.JSONArray: a JSON array.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Org.Json
{
    public class JSONArray : Java.Lang.Object
    {
        private readonly JsonArray _node;

        public JSONArray(string json)
        {
            _node = JsonNode.Parse(json) as JsonArray ?? throw new JSONException("Value is not a JSONArray: " + json);
        }

        internal JSONArray(JsonArray node)
        {
            _node = node;
        }

        public int Length() => _node.Count;

        /// <summary>
        /// A JSON null element throws here, whereas org.json returns JSONObject.NULL from get and
        /// the text "null" from getString.
        /// </summary>
        private JsonNode At(int index) => index >= 0 && index < _node.Count && _node[index] != null ? _node[index] : throw new JSONException($"No value at {index}");

        public Java.Lang.Object Get(int index) => Wrap(At(index));

        public string GetString(int index) => Text(At(index));

        public JSONObject GetJSONObject(int index) => At(index) is JsonObject o ? new JSONObject(o) : throw new JSONException($"Value at {index} is not a JSONObject");

        public override string ToString() => _node.ToJsonString();

        /// <summary>A JSON value as org.json gives it: objects and arrays wrapped, a string as a Java string.</summary>
        internal static Java.Lang.Object Wrap(JsonNode node)
        {
            switch (node)
            {
                case JsonObject o: return new JSONObject(o);
                case JsonArray a: return new JSONArray(a);
                // Numbers and booleans also become Java strings here, unlike org.json, which gives
                // Integer, Long, Double or Boolean.
                default:
                    var boxed = Java.Interop.JavaVm.Create("java/lang/String", Text(node));
                    return (Java.Lang.Object) Java.Lang.Object.Wrap(boxed, typeof(Java.Lang.Object));
            }
        }

        internal static string Text(JsonNode node) =>
            node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : node.ToJsonString();
    }
}
