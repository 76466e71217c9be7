// Stand-in for the machine service's scatter game pick (the client's scatter request: "{id}/bonus" with the action
// GetResult): behind each scatter icon of the last scatter spin a prize of "bonusPrizes" times its total bet, the
// picked one paid once; a game with a scatter selector ("scatterFreeSpins") gives the free spins of the picked option
// instead. No part gives these rules.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>
        /// A pick (bonusId) of the scatter game of the last scatter spin not picked yet (the free spins it gave may
        /// have begun): its prizes, the picked one as the total win; with no such spin, none.
        /// </summary>
        private JsonObject ScatterPick(string userId, JsonNode game, Play play, JsonObject body)
        {
            if (game["scatterFreeSpins"] != null)
                return ScatterSelection(userId, game, play, body);
            var spin = play.ScatterSpin;
            play.ScatterSpin = null;
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            var scatters = spin == null ? 0
                : spin["viewReels"].AsArray().SelectMany(row => row.AsArray()).Count(id => id.GetValue<int>() == Setting(game, "scatter").GetValue<int>());
            var totalBet = scatters > 0 ? spin["bet"]["value"].GetValue<long>() * spin["linesCount"].GetValue<int>() : 0;
            var prizes = Enumerable.Range(0, scatters).Select(_ => Drawn(game, "bonusPrizes") * totalBet).ToList();
            var win = pick >= 0 && pick < prizes.Count ? prizes[pick] : 0;
            _balances[userId] = Balance(userId) + win;
            return WithUser(userId, new JsonObject
            {
                ["choose"] = pick,
                ["possibleWins"] = new JsonArray(prizes.Select(p => (JsonNode) p).ToArray()),
                ["totalWin"] = win,
                ["winType"] = WinType(game, win, totalBet),
            });
        }

        /// <summary>
        /// A scatter of a game with a selector ("scatterFreeSpins", the free spins of each of its options) opens it: the
        /// spin's scatter type is a mini game's, and its free spins wait for the pick.
        /// </summary>
        private bool OpensScatterSelector(JsonNode game, Play play, JsonObject spin)
        {
            if (game["scatterFreeSpins"] == null)
                return false;
            spin["scatterType"] = "MINI_GAME";
            play.ScatterSpin = spin;
            return true;
        }

        /// <summary>
        /// A pick (bonusId) of the selector of the last scatter spin: the options in their order as its scatter infos (id,
        /// free spins), the picked one's free spins added to the play's; with no such spin, none added.
        /// </summary>
        private JsonObject ScatterSelection(string userId, JsonNode game, Play play, JsonObject body)
        {
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            var options = game["scatterFreeSpins"].AsArray().Select(count => count.GetValue<int>()).ToList();
            if (play.ScatterSpin != null && pick >= 0 && pick < options.Count)
            {
                play.FreeSpins += options[pick];
                play.TotalFreeSpins += options[pick];
            }
            play.ScatterSpin = null;
            return WithUser(userId, new JsonObject
            {
                ["choose"] = pick,
                ["scatterInfos"] = new JsonArray(options.Select((count, id) => (JsonNode) new JsonObject { ["id"] = id, ["freeSpinCount"] = count }).ToArray()),
                ["totalWin"] = 0,
                ["winType"] = "Undefined",
            });
        }
    }
}
