// Stand-in for the game's servers: one answer of the stand-in server, a status with a JSON body and headers, or an
// image.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Reply
    {
        public Reply(int status, JsonNode body = null)
        {
            Status = status;
            Body = body;
        }

        public int Status { get; }

        public JsonNode Body { get; }

        public IDictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        /// <summary>The bytes of an image answer; null for a JSON answer.</summary>
        public byte[] Image { get; private set; }

        public static Reply Ok(JsonNode body = null) => new Reply(200, body);

        public static Reply Png(byte[] image) => new Reply(200) { Image = image };

        /// <summary>The user service's error body: code, message and an incident id.</summary>
        public static Reply Error(int status, int code, string message) =>
            new Reply(status, new JsonObject
            {
                ["code"] = code,
                ["message"] = message,
                ["incidentId"] = System.Guid.NewGuid().ToString("N"),
            });

        public string BodyText => Body?.ToJsonString(new JsonSerializerOptions()) ?? string.Empty;
    }
}
