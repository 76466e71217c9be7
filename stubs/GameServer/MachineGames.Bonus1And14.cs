// Stand-in for the game's machine service: the bonus steps of the machines whose minigames read rounds of items, Slot1's
// MiniGame1 (a game that gives "bonusItems"). No part gives these rules.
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
    }
}
