// Stands in for Org.Json.JSONObject: a JSON object; Get... throws for a missing or mistyped value, Opt... falls back.
using System.Text.Json.Nodes;

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        private readonly JsonObject _node;

        public JSONObject(string json)
        {
            try
            {
                _node = JsonNode.Parse(json) as JsonObject;
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JSONException(e.Message);
            }
            if (_node == null)
                throw new JSONException("Value is not a JSONObject: " + json);
        }

        internal JSONObject(JsonObject node)
        {
            _node = node;
        }

        /// <summary>
        /// An explicit JSON null counts as absent, so Has is false and Get throws, unlike Android,
        /// which keeps JSONObject.NULL under the key and has() returns true.
        /// </summary>
        public bool Has(string name) => _node.ContainsKey(name) && _node[name] != null;

        private JsonNode Required(string name) => Has(name) ? _node[name] : throw new JSONException($"No value for {name}");

        public Java.Lang.Object Get(string name) => JSONArray.Wrap(Required(name));

        public string GetString(string name) => JSONArray.Text(Required(name));

        public int GetInt(string name)
        {
            var node = Required(name);
            // A value such as 3.7 throws here, while Android's getInt truncates it to 3.
            return node is JsonValue value && value.TryGetValue(out int i) ? i
                : int.TryParse(JSONArray.Text(node), out i) ? i : throw new JSONException($"Value at {name} is not an int");
        }

        public JSONObject GetJSONObject(string name) =>
            Required(name) is JsonObject o ? new JSONObject(o) : throw new JSONException($"Value at {name} is not a JSONObject");

        public JSONArray GetJSONArray(string name) =>
            Required(name) is JsonArray a ? new JSONArray(a) : throw new JSONException($"Value at {name} is not a JSONArray");

        public JSONObject OptJSONObject(string name) => Has(name) && _node[name] is JsonObject o ? new JSONObject(o) : null;

        public JSONArray OptJSONArray(string name) => Has(name) && _node[name] is JsonArray a ? new JSONArray(a) : null;

        public string OptString(string name) => OptString(name, string.Empty);

        public string OptString(string name, string fallback) => Has(name) ? JSONArray.Text(_node[name]) : fallback;

        public bool OptBoolean(string name, bool fallback) =>
            Has(name) && _node[name] is JsonValue v && (v.TryGetValue(out bool b) || bool.TryParse(v.ToString(), out b)) ? b : fallback;

        public override string ToString() => _node.ToJsonString();
    }
}
