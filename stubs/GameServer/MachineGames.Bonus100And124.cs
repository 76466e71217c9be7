// Stand-in for the game's machine service's bonus steps of Slot100 (MiniGame100: the beanstalk climb of room 14, the
// giants' cave of room 15) and Slot124 (MiniGame124: eleven items and a multipliers' track), as those minigames read
// them. No part gives their
// rules: each is this build's plainest reading of its minigame's code, drawn from the game's games.json settings and
// the machine's "bonusPrizes" (× the total bet), and played by the player's picks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        /// <summary>MiniGame124's items (its PicksCount).</summary>
        private const int CollectItems = 11;

        /// <summary>The steps of the beanstalk (BeansTalkMinigame's last step is its 6th) and the items of a step.</summary>
        private const int ClimbSteps = 6, ClimbItems = 3;

        /// <summary>The items of each of the giants' cave's three rounds (GiantsCaveMinigame's picks in its rounds).</summary>
        private static readonly int[] CaveItems = { 8, 6, 5 };

        /// <summary>An open bonus of 100 or 124: the room, the items on the board (a beanstalk step's, the cave round's), the
        /// picks (and the giant's hands) and what they won.</summary>
        private class Board
        {
            public int Room, Round;
            public long[] Items;
            public List<int> Picks = new List<int>(), Hands = new List<int>();
            public long Amount;
        }

        /// <summary>
        /// A bonus step of 100 or 124: the start (action None) makes the board of the open bonus, a pick (Play, bonusId the
        /// item) plays it; the bonus closes with its win added to the balance.
        /// </summary>
        private JsonObject Bonus100Or124(string userId, JsonNode game, Play play, JsonObject body)
        {
            var bet = play.BonusBet;
            if (play.BonusPrizes != null && !(play.BonusBoard is Board))
                play.BonusBoard = game["bonusCollects"] != null ? new Board { Items = CollectBoard(game) }
                    : play.LastSpin["bonusChoosenRoom"].GetValue<long>() == 14 ? new Board { Room = 14, Items = new long[ClimbItems] }
                    : new Board { Room = 15, Items = CaveBoard(game, 0, bet) };
            var board = play.BonusBoard as Board ?? new Board { Items = new long[0] };
            var reply = new JsonObject { ["bonusState"] = play.BonusPrizes != null ? "OPEN" : "CLOSED" };
            var pick = body?["bonusId"]?.GetValue<int>() ?? 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play" && pick >= 0 && pick < board.Items.Length)
            {
                var closed = game["bonusCollects"] != null ? CollectPick(game, board, pick, reply)
                    : board.Room == 14 ? ClimbPick(game, board, pick, bet, reply) : CavePick(game, board, pick, bet, reply);
                if (closed)
                {
                    play.BonusPrizes.Add(game["bonusCollects"] != null ? board.Amount * bet : board.Amount);
                    CloseBonus(userId, play);
                    reply["bonusState"] = "CLOSED";
                }
            }
            var totalWin = game["bonusCollects"] != null ? board.Amount * bet : board.Amount;
            reply["bonusLevel"] = board.Round;
            reply["userSelection"] = pick;
            reply["userChoices"] ??= new JsonArray(board.Picks.Select(p => (JsonNode) p).ToArray());
            reply["values"] ??= game["bonusTrack"]?.DeepClone() ?? new JsonArray();
            reply["icons"] ??= new JsonArray();
            reply["amount"] = board.Amount;
            reply["bonusWinSum"] = board.Amount;
            reply["totalWin"] = totalWin;
            reply["totalbet"] = bet;
            reply["spinResult"] = play.LastSpin?.DeepClone();
            reply["winType"] = play.BonusPrizes != null ? "Undefined" : WinType(game, totalWin, bet);
            return WithUser(userId, reply);
        }

        /// <summary>
        /// Slot124's eleven items, each a prize of "bonusPrizes" (in total bets), "bonusCollects" of them collects (told as
        /// negative prizes).
        /// </summary>
        private long[] CollectBoard(JsonNode game)
        {
            var collects = Enumerable.Range(0, CollectItems).OrderBy(_ => _random.Next()).Take(game["bonusCollects"].GetValue<int>()).ToList();
            return Enumerable.Range(0, CollectItems).Select(i => Drawn(game, "bonusPrizes") * (collects.Contains(i) ? -1 : 1)).ToArray();
        }

        /// <summary>
        /// A pick of Slot124's items wins its prize times the multiplier of "bonusTrack" at the pick's place in the track;
        /// a collect wins its prize and ends the bonus. The amounts count total bets; the last step tells every item.
        /// </summary>
        private bool CollectPick(JsonNode game, Board board, int pick, JsonObject reply)
        {
            if (board.Picks.Contains(pick))
                return false;
            var multiplier = game["bonusTrack"][board.Picks.Count].GetValue<int>();
            board.Picks.Add(pick);
            board.Amount += Math.Abs(board.Items[pick]) * multiplier;
            reply["levelAmount"] = board.Items[pick];
            reply["multiplayer"] = multiplier;
            var closed = board.Items[pick] < 0 || board.Picks.Count == game["bonusTrack"].AsArray().Count;
            if (closed)
                reply["icons"] = new JsonArray(board.Items.Select(i => (JsonNode) i).ToArray());
            return closed;
        }

        /// <summary>
        /// A step of the beanstalk (room 14): its three items are prizes of "bonusPrizes" × the total bet but one, the
        /// giant's hand (0); the pick wins its item, the hand ends the climb, as does the sixth step.
        /// </summary>
        private bool ClimbPick(JsonNode game, Board board, int pick, long bet, JsonObject reply)
        {
            var hand = _random.Next(ClimbItems);
            var items = Enumerable.Range(0, ClimbItems).Select(i => i == hand ? 0 : Drawn(game, "bonusPrizes") * bet).ToList();
            board.Picks.Add(pick);
            board.Amount += items[pick];
            reply["levelAmount"] = items[pick];
            reply["icons"] = new JsonArray(items.Select(i => (JsonNode) i).ToArray());
            return items[pick] == 0 || board.Picks.Count == ClimbSteps;
        }

        /// <summary>The items of a round of the giants' cave (room 15): prizes of "bonusPrizes" × the total bet.</summary>
        private long[] CaveBoard(JsonNode game, int round, long bet) =>
            Enumerable.Range(0, CaveItems[round]).Select(_ => Drawn(game, "bonusPrizes") * bet).ToArray();

        /// <summary>
        /// A pick in the giants' cave (room 15): the giant's hand takes one of the items left (the pick's among them); the
        /// pick wins its item unless the hand took it, which ends the bonus, but for the last item of the last round, won
        /// too. A round whose items are all taken gives way to the next. "userChoices" holds the round's picks and hands,
        /// "values" its hands, "icons" the items they took, "zIcons" the round's items.
        /// </summary>
        private bool CavePick(JsonNode game, Board board, int pick, long bet, JsonObject reply)
        {
            if (board.Picks.Contains(pick))
                return false;
            var left = Enumerable.Range(0, board.Items.Length).Except(board.Picks).ToList();
            var hand = left[_random.Next(left.Count)];
            board.Picks.Add(pick);
            board.Picks.Add(hand);
            board.Hands.Add(hand);
            var lastItem = board.Round == CaveItems.Length - 1 && left.Count == 1;
            var won = hand != pick || lastItem ? board.Items[pick] : 0;
            board.Amount += won;
            reply["levelAmount"] = won;
            reply["userChoices"] = new JsonArray(board.Picks.Select(p => (JsonNode) p).ToArray());
            reply["values"] = new JsonArray(board.Hands.Select(h => (JsonNode) h).ToArray());
            reply["icons"] = new JsonArray(board.Hands.Select(h => (JsonNode) board.Items[h]).ToArray());
            reply["zIcons"] = new JsonArray(board.Items.Select((value, at) => (JsonNode) new JsonObject { ["position"] = at, ["value"] = value }).ToArray());
            if (hand == pick || lastItem)
                return true;
            if (board.Picks.Count == board.Items.Length)
            {
                board.Items = CaveBoard(game, ++board.Round, bet);
                board.Picks.Clear();
                board.Hands.Clear();
            }
            return false;
        }
    }
}
