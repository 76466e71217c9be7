// Stand-in for the machine service's scatter game pick (the client's scatter request: "{id}/bonus" with the action
// GetResult): behind each scatter icon of the last spin a prize of "bonusPrizes" times its total bet, the picked one
// paid once a spin. No part gives these rules.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>The spins whose scatter game was picked.</summary>
        private readonly HashSet<JsonObject> _scatterPicks = new HashSet<JsonObject>();

        /// <summary>
        /// A pick (bonusId) of the scatter game of the last spin: its prizes, the picked one as the total win; a spin
        /// with no scatter, or one picked already, has none.
        /// </summary>
        private JsonObject ScatterPick(string userId, JsonNode game, Play play, JsonObject body)
        {
            var spin = play.LastSpin;
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            var scatters = spin?["scatter"]?.GetValue<bool>() == true && _scatterPicks.Add(spin)
                ? spin["viewReels"].AsArray().SelectMany(row => row.AsArray()).Count(id => id.GetValue<int>() == Setting(game, "scatter").GetValue<int>())
                : 0;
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
