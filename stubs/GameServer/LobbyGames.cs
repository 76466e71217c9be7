// Stand-in for the game's lobby service: answers the games info from the games in games.json, as a user of the
// given level sees them (a game whose unlock level is above the user's is locked), and the games' icons: a blank
// placeholder image for each game, no real art.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class LobbyGames
    {
        public const string IconsPath = "/game_icons/";

        /// <summary>A 1x1 transparent PNG.</summary>
        private static readonly byte[] BlankPng = System.Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private readonly JsonObject _data;

        public LobbyGames()
        {
            using (var stream = typeof(LobbyGames).Assembly.GetManifestResourceStream("GameServer.games.json"))
            using (var reader = new StreamReader(stream))
                _data = JsonNode.Parse(reader.ReadToEnd()).AsObject();
        }

        /// <summary>games.json as read.</summary>
        public JsonObject Data => _data;

        public Reply GamesInfo(int userLevel)
        {
            var games = _data["games"].AsArray().Select(g => new JsonObject
            {
                ["gameSubTypeId"] = g["id"].GetValue<int>(),
                ["gameSubTypeName"] = g["name"].GetValue<string>(),
                ["roomId"] = g["room"].GetValue<int>(),
                ["locked"] = g["unlockLevel"].GetValue<int>() > userLevel,
                ["featureGame"] = g["featureGame"]?.GetValue<bool>() ?? false,
                ["vipEnabled"] = g["vipEnabled"]?.GetValue<bool>() ?? false,
            });
            return Reply.Ok(new JsonObject
            {
                ["gameType"] = new JsonObject { ["gameSubTypes"] = new JsonArray(games.ToArray<JsonNode>()) },
                ["goldenRoomLevel"] = _data["goldenRoomLevel"].GetValue<int>(),
            });
        }

        /// <summary>The icon "{id}.png" of a game in the games; none for another name.</summary>
        public Reply Icon(string name)
        {
            return _data["games"].AsArray().Any(g => $"{g["id"].GetValue<int>()}.png" == name)
                ? Reply.Png(BlankPng)
                : Reply.Error(404, 404, $"No icon {name}");
        }
    }
}
