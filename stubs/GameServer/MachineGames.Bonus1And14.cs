// Stand-in for the game's machine service: the bonus steps of Slot1's MiniGame1 (a game that gives "bonusItems": rounds of
// items) and Slot14's MiniGame14 (a game that gives "bonusTiles": its first level's board of tiles), and the lobby of
// levels that a spin of a game giving "bonusLevels" tells. No part gives these rules.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>
        /// A bonus of "bonusPicks" rounds of "bonusItems" items, one pick a round: each pick (bonusId the item) draws every
        /// item's prize from "bonusPrizes" times the total bet ("icons", the round's items), wins the picked one
        /// ("levelAmount") and after the last round closes the bonus with the prizes' sum ("amount", "totalWin") paid.
        /// </summary>
        private JsonObject ItemsBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            var prizes = play.BonusPrizes ?? new List<long>();
            var bet = play.BonusBet;
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            var items = new List<long>();
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                items = Enumerable.Range(0, Setting(game, "bonusItems").GetValue<int>()).Select(i => Drawn(game, "bonusPrizes") * bet).ToList();
                prizes.Add(items[pick]);
                if (prizes.Count == Setting(game, "bonusPicks").GetValue<int>())
                    CloseBonus(userId, play);
            }
            var total = prizes.Sum();
            return WithUser(userId, new JsonObject
            {
                ["bonusState"] = play.BonusPrizes != null ? "OPEN" : "CLOSED",
                ["bonusLevel"] = prizes.Count,
                ["bonusMaxLevel"] = Setting(game, "bonusPicks").GetValue<int>(),
                ["userSelection"] = pick,
                ["levelAmount"] = items.Count > 0 ? items[pick] : 0,
                ["icons"] = new JsonArray(items.Select(p => (JsonNode) p).ToArray()),
                ["amount"] = total,
                ["bonusWinSum"] = total,
                ["totalWin"] = total,
                ["totalbet"] = bet,
                ["spinResult"] = play.LastSpin?.DeepClone(),
                ["winType"] = play.BonusPrizes != null ? "Undefined" : WinType(game, total, bet),
            });
        }
    
        /// <summary>
        /// The lobby of a game that gives "bonusLevels" (each level's user level to open, from id 0): each level opens on its
        /// user level with no steps to take; no progress is kept.
        /// </summary>
        private static JsonObject BonusLobby(JsonNode game) => new JsonObject
        {
            ["bonusGameInfo"] = new JsonArray(game["bonusLevels"].AsArray().Select((level, id) => (JsonNode) new JsonObject
            {
                ["id"] = id, ["availableFromlevel"] = level.GetValue<int>(), ["termToOpen"] = 0, ["userProgress"] = 0,
            }).ToArray()),
        };

        /// <summary>
        /// A bonus's board of "bonusTiles" tiles: the level's start (action None) lays "bonusFails" fails (0) and prizes of
        /// "bonusPrizes" times the total bet on the other tiles; each pick (Play, bonusId the tile) wins its tile ("values"),
        /// counts the fails picked ("failsCount"), and the last fail closes the bonus with the prizes' sum paid ("amount",
        /// "totalWin") and the whole board told ("zIcons").
        /// </summary>
        private JsonObject TilesBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            var prizes = play.BonusPrizes ?? new List<long>();
            var bet = play.BonusBet;
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() != "Play")
            {
                var tiles = Enumerable.Range(0, Setting(game, "bonusTiles").GetValue<int>()).Select(i => Drawn(game, "bonusPrizes") * bet).ToArray();
                foreach (var at in Enumerable.Range(0, tiles.Length).OrderBy(i => _random.Next()).Take(Setting(game, "bonusFails").GetValue<int>()))
                    tiles[at] = 0;
                play.BonusBoard = (tiles, 0);
            }
            // The open bonus's tiles and the fails picked among them.
            var board = play.BonusBoard as (long[] Tiles, int Fails)? ?? (new long[0], 0);
            long prize = 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                prize = board.Tiles[pick];
                prizes.Add(prize);
                play.BonusBoard = board = (board.Tiles, board.Fails + (prize == 0 ? 1 : 0));
                if (board.Fails == Setting(game, "bonusFails").GetValue<int>())
                    CloseBonus(userId, play);
            }
            var total = prizes.Sum();
            return WithUser(userId, new JsonObject
            {
                ["bonusState"] = play.BonusPrizes != null ? "OPEN" : "CLOSED",
                ["userSelection"] = pick,
                ["values"] = new JsonArray(prize),
                ["failsCount"] = board.Fails,
                ["zIcons"] = new JsonArray(board.Tiles.Select((value, at) => (JsonNode) new JsonObject { ["position"] = at, ["value"] = value }).ToArray()),
                ["amount"] = total,
                ["totalWin"] = total,
                ["totalbet"] = bet,
                ["spinResult"] = play.LastSpin?.DeepClone(),
                ["winType"] = play.BonusPrizes != null ? "Undefined" : WinType(game, total, bet),
            });
        }
    }
}
