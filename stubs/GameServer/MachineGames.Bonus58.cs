// Stand-in for the game's machine service: the bonus steps of Slot58's minigame, as MiniGame58 (levels of one pick)
// reads them, computed from the player's picks with random draws from the game's settings in games.json. No part gives
// these rules.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>The picks of a bonus, what each found and what they won.</summary>
        private class PickSteps
        {
            public List<int> Picks = new List<int>();
            public List<long> Found = new List<long>();
            public long Won;
        }

        /// <summary>
        /// A game that gives "bonusBoard" (Slot58) plays "bonusPicks" levels of one pick on its board shuffled (a prize ×
        /// the total bet, 0 a loss, -1 all the board's prizes; "values" the board): the pick (bonusId the cell) wins its
        /// cell (levelAmount), and a loss or the last level closes the bonus, paying what the picks won. "icons" are what
        /// the picks found, "amount" and "totalWin" what they won.
        /// </summary>
        private JsonObject PickBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            if (play.BonusBoard is not PickSteps steps)
                play.BonusBoard = steps = new PickSteps();
            var bet = play.BonusBet;
            var values = new long[0];
            long levelAmount = 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                var pick = body["bonusId"]?.GetValue<int>() ?? 0;
                steps.Picks.Add(pick);
                values = Setting(game, "bonusBoard").AsArray().Select(cell => cell.GetValue<long>())
                    .Select(cell => cell > 0 ? cell * bet : cell).OrderBy(cell => _random.Next()).ToArray();
                steps.Found.Add(levelAmount = values[pick]);
                steps.Won += levelAmount < 0 ? values.Where(cell => cell > 0).Sum() : levelAmount;
                if (levelAmount == 0 || steps.Found.Count == Setting(game, "bonusPicks").GetValue<int>())
                {
                    play.BonusPrizes.Add(steps.Won);
                    CloseBonus(userId, play);
                }
            }
            return WithUser(userId, new JsonObject
            {
                ["bonusState"] = play.BonusPrizes != null ? "OPEN" : "CLOSED",
                ["bonusLevel"] = steps.Picks.Count,
                ["userSelection"] = body?["bonusId"]?.GetValue<int>() ?? 0,
                ["userChoices"] = new JsonArray(steps.Picks.Select(pick => (JsonNode) pick).ToArray()),
                ["levelAmount"] = levelAmount,
                ["values"] = new JsonArray(values.Select(value => (JsonNode) value).ToArray()),
                ["icons"] = new JsonArray(steps.Found.Select(found => (JsonNode) found).ToArray()),
                ["amount"] = steps.Won,
                ["totalWin"] = steps.Won,
                ["totalbet"] = bet,
                ["spinResult"] = play.LastSpin?.DeepClone(),
                ["winType"] = play.BonusPrizes != null ? "Undefined" : WinType(game, steps.Won, bet),
            });
        }
    }
}
