// Stand-in for the machine service's scatter game pick (the client's scatter request: "{id}/bonus" with the action
// GetResult): behind each scatter icon of the last scatter spin a prize of "bonusPrizes" times its total bet, the
// picked one paid once. No part gives these rules.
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
    }
}
