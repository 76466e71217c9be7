// Stand-in for the game's machine service: the bonus steps of Slot51's minigame, as MiniGame51 (a collect game) reads
// them, computed from the player's picks with random draws from the game's settings in games.json. No part gives these
// rules.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>
        /// A game that gives "bonusCollect" (Slot51) plays a collect game: each pick (bonusId the item) finds an item of a
        /// kind drawn among "bonusPrizes" (levelAmount the kind), and the first kind found "bonusCollect" times closes the
        /// bonus, paying its prize × the total bet; "values" are the kinds' prizes, "additionalIcons" mark no kind as one
        /// of free spins. "icons" are the kinds the picks found, "amount" and "totalWin" what they won.
        /// </summary>
        private JsonObject CollectBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            if (play.BonusBoard is not PickSteps steps)
                play.BonusBoard = steps = new PickSteps();
            var bet = play.BonusBet;
            var prizes = Setting(game, "bonusPrizes").AsArray().Select(prize => prize.GetValue<long>()).ToArray();
            long levelAmount = 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                steps.Picks.Add(body["bonusId"]?.GetValue<int>() ?? 0);
                var kind = _random.Next(prizes.Length);
                steps.Found.Add(levelAmount = kind);
                if (steps.Found.Count(found => found == kind) == Setting(game, "bonusCollect").GetValue<int>())
                {
                    steps.Won = prizes[kind] * bet;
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
                ["values"] = new JsonArray(prizes.Select(prize => (JsonNode) prize).ToArray()),
                ["additionalIcons"] = new JsonArray(prizes.Select(prize => (JsonNode) 0).ToArray()),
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
