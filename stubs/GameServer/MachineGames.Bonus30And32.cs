// Stand-in for the game's machine service: the bonus steps of Slot30's and Slot32's pick bonuses, as MiniGame30 and
// MiniGame32 read them (games.json's "bonusMatch" and "bonusGarden" give a game these rules; no part gives them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>An open bonus's cards or garden, and its picks left.</summary>
        private class PicksBoard
        {
            public long[] Items;
            public List<int> Picked = new List<int>();
            public int Character = -1, Lives;
        }

        /// <summary>
        /// A bonus of picks on a board drawn at its start: "bonusMatch" deals cards, "bonusGarden" a garden. With no bonus
        /// open the answer is a closed bonus.
        /// </summary>
        private JsonObject PicksBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            var reply = new JsonObject { ["bonusState"] = "CLOSED", ["totalbet"] = play.BonusBet, ["winType"] = "Undefined" };
            if (play.BonusPrizes != null)
            {
                if (play.BonusBoard is not PicksBoard board)
                    play.BonusBoard = board = new PicksBoard
                    {
                        Items = PicksShuffled(Setting(game, "bonusMatch") != null
                            ? Setting(game, "bonusPrizes").AsArray().SelectMany(p => Enumerable.Repeat(p.GetValue<long>() * play.BonusBet, Setting(game, "bonusMatch").GetValue<int>()))
                            : Setting(game, "bonusGarden").AsArray().Select(i => i.GetValue<long>() * (i.GetValue<long>() > 0 ? play.BonusBet : 1))),
                    };
                var pick = body?["action"]?.GetValue<string>() == "Play" ? body["bonusId"]?.GetValue<int>() ?? 0 : -1;
                bool closed;
                (reply, closed) = Setting(game, "bonusMatch") != null ? MatchStep(game, play, board, pick) : GardenStep(game, play, board, pick);
                reply["userSelection"] = pick;
                reply["totalbet"] = play.BonusBet;
                reply["totalWin"] = play.BonusPrizes.Sum();
                reply["bonusState"] = closed ? "CLOSED" : "OPEN";
                reply["winType"] = closed ? WinType(game, play.BonusPrizes.Sum(), play.BonusBet) : "Undefined";
                if (closed)
                    CloseBonus(userId, play);
            }
            reply["spinResult"] = play.LastSpin?.DeepClone();
            return WithUser(userId, reply);
        }

        /// <summary>
        /// Slot30's cards: "bonusMatch" cards of each prize of "bonusPrizes" × the total bet, shuffled; a pick (the card)
        /// turns its card, and the card that makes "bonusMatch" of its prize wins that prize and closes the bonus. "values"
        /// are the prizes, "icons" the cards' prizes by position, "amount" the card's prize.
        /// </summary>
        private (JsonObject, bool) MatchStep(JsonNode game, Play play, PicksBoard board, int pick)
        {
            var prizes = Setting(game, "bonusPrizes").AsArray().Select(p => p.GetValue<long>() * play.BonusBet).ToArray();
            long amount = 0;
            var closed = false;
            if (pick >= 0)
            {
                board.Picked.Add(pick);
                amount = board.Items[pick];
                closed = board.Picked.Count(at => board.Items[at] == amount) == Setting(game, "bonusMatch").GetValue<int>();
                if (closed)
                    play.BonusPrizes.Add(amount);
            }
            return (new JsonObject
            {
                ["values"] = new JsonArray(prizes.Select(p => (JsonNode) p).ToArray()),
                ["icons"] = new JsonArray(board.Items.Select(i => (JsonNode) i).ToArray()),
                ["amount"] = amount,
            }, closed);
        }

        /// <summary>
        /// Slot32's garden: the first pick (the character) gives that many picks of "bonusCharacters" ("icons" tells
        /// them); each later pick (the item) of the shuffled "bonusGarden" takes a pick and wins its prize × the total bet,
        /// or is a sack (negative) of that many more picks ("levelAmount" the item, "icons" it alone, "amount" the prizes
        /// won). No picks left, or no items, close the bonus; its last answer's "icons" are the whole garden.
        /// </summary>
        private (JsonObject, bool) GardenStep(JsonNode game, Play play, PicksBoard board, int pick)
        {
            long item = 0;
            var icons = new JsonArray();
            if (pick >= 0 && board.Character < 0)
            {
                board.Character = pick;
                board.Lives = Setting(game, "bonusCharacters")[pick].GetValue<int>();
                icons = Setting(game, "bonusCharacters").DeepClone().AsArray();
            }
            else if (pick >= 0)
            {
                board.Picked.Add(pick);
                item = board.Items[pick];
                board.Lives += (int) Math.Max(-item, 0) - 1;
                if (item > 0)
                    play.BonusPrizes.Add(item);
                icons.Add(item);
            }
            var closed = board.Picked.Count > 0 && (board.Lives == 0 || board.Picked.Count == board.Items.Length);
            return (new JsonObject
            {
                ["levelAmount"] = item,
                ["icons"] = closed ? new JsonArray(board.Items.Select(i => (JsonNode) i).ToArray()) : icons,
                ["amount"] = play.BonusPrizes.Sum(),
            }, closed);
        }

        private long[] PicksShuffled(IEnumerable<long> items) => items.OrderBy(_ => _random.Next()).ToArray();
    }
}
