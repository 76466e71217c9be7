// Stand-in for the game's machine service ("game-service/machines/{id}/...", the client's own paths): a user's state on a
// machine (balance, bets, last spin, free spins left, an open bonus), a spin, the bonus steps and the market collects
// (an item that wins nothing). No machine's own game is here: every machine plays the plain rules of games.json's
// "machine" (a game may give its own): a window drawn from the weighted icons (or the custom cheat's window), paid
// line by line from the paytable, a scatter icon that gives free spins and a bonus icon that opens a pick bonus when
// three or more stand anywhere (a game that gives "bonusRooms" plays it in levels, as its minigame asks), and the win
// type by the win's ratio to the total bet. No part gives these rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class MachineGames
    {
        public const string Path = "/game-service/machines/";

        /// <summary>Three or more of a kind pay on a line; three or more scatter or bonus icons anywhere start their feature.</summary>
        private const int MinCount = 3;

        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private readonly JsonObject _data;
        private readonly Dictionary<string, long> _balances = new Dictionary<string, long>();
        private readonly Dictionary<(string, int), Play> _plays = new Dictionary<(string, int), Play>();

        /// <summary>A user's play on a machine.</summary>
        private class Play
        {
            public JsonObject LastSpin;
            /// <summary>The last spin with a scatter whose scatter game is not picked yet.</summary>
            public JsonObject ScatterSpin;
            public int FreeSpins, TotalFreeSpins;
            public long FreeSpinsAmount;
            /// <summary>The prizes picked in the open bonus; null while no bonus is open.</summary>
            public List<long> BonusPrizes;
            public long BonusBet;
            /// <summary>A bonus of levels: its level (0 the room's pick), the picks left of its prizes and its multiplier.</summary>
            public int BonusLevel, BonusPicks;
            public long BonusMultiplier = 1;
            /// <summary>What a game's own bonus steps keep of the open bonus (its board); null until they make it.</summary>
            public object BonusBoard;
        }

        public MachineGames(JsonObject data)
        {
            _data = data;
        }

        /// <summary>A request of the user on "{id}/{action}" below the path.</summary>
        public Reply Answer(string method, string rest, string userId, JsonObject body)
        {
            var parts = rest.Split('/', 2);
            var game = int.TryParse(parts[0], out var id) ? _data["games"].AsArray().FirstOrDefault(g => g["id"].GetValue<int>() == id) : null;
            if (game == null || parts.Length < 2)
                return Reply.Error(404, 404, $"No machine {rest}");

            lock (_lock)
            {
                var play = PlayOf(userId, game);
                switch (method + " " + parts[1].TrimEnd('/'))
                {
                    case "GET state":
                        return Reply.Ok(State(userId, game, play));
                    case "POST bonus/cancel-restore":
                        CloseBonus(userId, play);
                        return Reply.Ok(State(userId, game, play));
                    case "POST spin":
                        return Spin(userId, game, play, body);
                    case "POST bonus" when (body?["action"]?.GetValue<string>() == "GetResult"):
                        return Reply.Ok(ScatterPick(userId, game, play, body));
                    case "POST bonus":
                        return Reply.Ok(Bonus(userId, game, play, body));
                    case "POST collect":
                        return Reply.Ok(WithUser(userId, new JsonObject
                        {
                            ["itemId"] = body?["choice"]?.GetValue<int>() ?? 0,
                            ["collectWin"] = 0,
                            ["bonusWin"] = false,
                            ["freeSpinsWin"] = false,
                            ["gemsCount"] = 0,
                        }));
                }
            }
            return Reply.Error(404, 404, $"No route {method} {Path}{rest}");
        }

        /// <summary>The last spin says whether its bonus is still open.</summary>
        private JsonObject State(string userId, JsonNode game, Play play)
        {
            var lastSpin = (play.LastSpin ?? NewSpin(RandomLines(game), 0, Setting(game, "lines").GetValue<int>())).DeepClone();
            lastSpin["bonus"] = play.BonusPrizes != null;
            return WithUser(userId, new JsonObject
            {
                ["bonusLevel"] = 0,
                ["bonusGameCompleted"] = play.BonusPrizes == null,
                ["lastSpinResult"] = lastSpin,
                ["spinedReels"] = RandomLines(game),
                ["payTable"] = new JsonArray(),
                ["gameFeatures"] = new JsonArray(Bets(game).Select((bet, i) => (JsonNode) new JsonObject
                {
                    ["id"] = i + 1, ["levelId"] = 1, ["value"] = bet, ["type"] = "Bet",
                }).ToArray()),
            });
        }

        /// <summary>
        /// Bet ids are 1.. in the order of the bets; the lines count is 1 up to the machine's lines. A free spin takes
        /// no bet; a spin out of free spins starts the free spins count afresh.
        /// </summary>
        private Reply Spin(string userId, JsonNode game, Play play, JsonObject body)
        {
            var bets = Bets(game);
            var betId = body?["betId"]?.GetValue<int>() ?? 0;
            var lines = body?["linesCount"]?.GetValue<int>() ?? 0;
            if (betId < 1 || betId > bets.Length || lines < 1 || lines > Setting(game, "lines").GetValue<int>())
                return Reply.Error(400, -1, $"No bet {betId} on {lines} lines");
            var bet = bets[betId - 1];
            var freeSpin = play.FreeSpins > 0;
            if (freeSpin)
                play.FreeSpins--;
            else if (Balance(userId) < bet * lines)
                return Reply.Error(400, -1, "The balance is below the bet");
            else
            {
                _balances[userId] -= bet * lines;
                play.TotalFreeSpins = 0;
                play.FreeSpinsAmount = 0;
            }

            var spin = NewSpin(CheatLines(game, body) ?? RandomLines(game), bet, lines);
            if (game["bonusLevels"] != null)
                spin["bonusLobbyInfo"] = BonusLobby(game);
            var winLines = spin["winLines"].AsArray();
            var win = Pay(game, spin["viewReels"].AsArray(), bet, lines, winLines);
            _balances[userId] += win;
            if (freeSpin)
                play.FreeSpinsAmount += win;
            if (Feature(game, spin, "scatter", winLines) && !OpensScatterSelector(game, play, spin))
            {
                play.FreeSpins += Setting(game, "freeSpins").GetValue<int>();
                play.TotalFreeSpins += Setting(game, "freeSpins").GetValue<int>();
                play.ScatterSpin = spin;
            }
            if (Feature(game, spin, "bonus", winLines))
            {
                play.BonusPrizes = new List<long>();
                play.BonusBet = bet * lines;
                play.BonusBoard = null;
                if (game["bonusChoosenRooms"] != null) spin["bonusChoosenRoom"] = Drawn(game, "bonusChoosenRooms");
            }
            spin["winAmount"] = win;
            spin["freeSpins"] = play.FreeSpins;
            spin["totalFreeSpins"] = play.TotalFreeSpins;
            spin["freeSpinsAmount"] = play.FreeSpinsAmount;
            play.LastSpin = spin;
            return Reply.Ok(WithUser(userId, new JsonObject { ["spinResult"] = spin.DeepClone(), ["winType"] = WinType(game, win, bet * lines) }));
        }

        /// <summary>
        /// Each of the played paylines (a row for each reel) pays its leading run of three or more of an icon the
        /// paytable names: the pay for that count times the bet. The win lines are numbered from 1; their icons are
        /// the window's positions, row × reels + reel.
        /// </summary>
        private long Pay(JsonNode game, JsonArray window, long bet, int lines, JsonArray winLines)
        {
            var paytable = Setting(game, "paytable").AsObject();
            var reels = Setting(game, "reels").GetValue<int>();
            long win = 0;
            var lineId = 0;
            foreach (var payline in Setting(game, "paylines").AsArray().Take(lines).Select(l => l.AsArray().Select(row => row.GetValue<int>()).ToArray()))
            {
                lineId++;
                var icon = window[payline[0]][0].GetValue<int>();
                var count = payline.TakeWhile((row, reel) => window[row][reel].GetValue<int>() == icon).Count();
                if (count < MinCount || !paytable.TryGetPropertyValue(icon.ToString(), out var pays))
                    continue;
                win += pays[count - MinCount].GetValue<long>() * bet;
                winLines.Add(new JsonObject
                {
                    ["lineId"] = lineId,
                    ["icons"] = new JsonArray(payline.Take(count).Select((row, reel) => (JsonNode) (row * reels + reel)).ToArray()),
                    ["scatter"] = false,
                });
            }
            return win;
        }

        /// <summary>
        /// Three or more of the feature's icon anywhere in the window set the spin's flag ("scatter", "bonus") and
        /// make a win line with no payline (id 0) of their positions.
        /// </summary>
        private bool Feature(JsonNode game, JsonObject spin, string name, JsonArray winLines)
        {
            var icon = Setting(game, name).GetValue<int>();
            var positions = spin["viewReels"].AsArray().SelectMany(row => row.AsArray()).Select((id, at) => (id: id.GetValue<int>(), at))
                .Where(cell => cell.id == icon).Select(cell => (JsonNode) cell.at).ToArray();
            spin[name] = positions.Length >= MinCount;
            if (positions.Length >= MinCount)
                winLines.Add(new JsonObject { ["lineId"] = 0, ["icons"] = new JsonArray(positions), ["scatter"] = name == "scatter" });
            return positions.Length >= MinCount;
        }

        /// <summary>
        /// A bonus step: the start (action None) tells the open bonus; a pick (Play, bonusId the pick) draws a prize
        /// from "bonusPrizes" times the total bet of the spin that opened the bonus, until "bonusPicks" picks, then
        /// the bonus closes with its total added to the balance. With no bonus open the answer is a closed bonus.
        /// </summary>
        private JsonObject Bonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            if (Setting(game, "bonusMatch") != null || Setting(game, "bonusGarden") != null)
                return PicksBonus(userId, game, play, body);
            if (Setting(game, "bonusBoard") != null)
                return PickBonus(userId, game, play, body);
            if (Setting(game, "bonusCollect") != null)
                return CollectBonus(userId, game, play, body);
            if (Setting(game, "bonusRooms") != null)
                return LevelsBonus(userId, game, play, body);
            if (Setting(game, "bonusItems") != null)
                return ItemsBonus(userId, game, play, body);
            if (Setting(game, "bonusTiles") != null)
                return TilesBonus(userId, game, play, body);
            if (game["bonusCollects"] != null || game["bonusChoosenRooms"] != null)
                return Bonus100Or124(userId, game, play, body);
            var prizes = play.BonusPrizes ?? new List<long>();
            var bet = play.BonusBet;
            long prize = 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                prize = Drawn(game, "bonusPrizes") * bet;
                prizes.Add(prize);
                if (prizes.Count == Setting(game, "bonusPicks").GetValue<int>())
                    CloseBonus(userId, play);
            }
            var total = prizes.Sum();
            return WithUser(userId, new JsonObject
            {
                ["bonusState"] = play.BonusPrizes != null ? "OPEN" : "CLOSED",
                ["bonusLevel"] = prizes.Count,
                ["bonusMaxLevel"] = Setting(game, "bonusPicks").GetValue<int>(),
                ["userSelection"] = body?["bonusId"]?.GetValue<int>() ?? 0,
                ["levelAmount"] = prize,
                ["icons"] = new JsonArray(prizes.Select(p => (JsonNode) p).ToArray()),
                ["amount"] = total,
                ["bonusWinSum"] = total,
                ["totalWin"] = total,
                ["totalbet"] = bet,
                ["spinResult"] = play.LastSpin?.DeepClone(),
                ["winType"] = play.BonusPrizes != null ? "Undefined" : WinType(game, total, bet),
            });
        }

        /// <summary>
        /// A bonus in three levels: the first pick (bonusId the room) opens the room of "bonusRooms", whose value is the
        /// count of picks of the second level, each a prize of "bonusPrizes"; the third pick draws a multiplier of
        /// "bonusMultipliers" and closes the bonus, paying the prizes' sum × the multiplier × the total bet. Its amounts
        /// count total bets: "amount" the room's picks, then the prizes' sum, then that sum × the multiplier; "icons" the
        /// rooms, the prizes picked, the multipliers; "totalWin" the coins won.
        /// </summary>
        private JsonObject LevelsBonus(string userId, JsonNode game, Play play, JsonObject body)
        {
            var prizes = play.BonusPrizes ?? new List<long>();
            var bet = play.BonusBet;
            var level = play.BonusLevel;
            long levelAmount = 0, multiplier = 0;
            if (play.BonusPrizes != null && body?["action"]?.GetValue<string>() == "Play")
            {
                var pick = body["bonusId"]?.GetValue<int>() ?? 0;
                if (level == 0)
                    play.BonusPicks = (int) (levelAmount = Setting(game, "bonusRooms")[pick].GetValue<long>());
                else if (level == 1)
                {
                    levelAmount = Drawn(game, "bonusPrizes");
                    prizes.Add(levelAmount * bet);
                    play.BonusPicks--;
                }
                else
                    play.BonusMultiplier = multiplier = levelAmount = Drawn(game, "bonusMultipliers");
                if (level == 0 || play.BonusPicks == 0)
                    play.BonusLevel = ++level;
            }
            var sum = prizes.Sum() / Math.Max(bet, 1);
            var reply = new JsonObject
            {
                ["bonusState"] = level < 3 ? "OPEN" : "CLOSED",
                ["bonusLevel"] = level,
                ["bonusMaxLevel"] = 3,
                ["userSelection"] = body?["bonusId"]?.GetValue<int>() ?? 0,
                ["levelAmount"] = levelAmount,
                ["multiplayer"] = multiplier,
                ["icons"] = level == 1 && prizes.Count == 0 ? Setting(game, "bonusRooms").DeepClone()
                    : level < 3 ? new JsonArray(prizes.Select(p => (JsonNode) (p / bet)).ToArray()) : Setting(game, "bonusMultipliers").DeepClone(),
                ["amount"] = level == 1 && prizes.Count == 0 ? play.BonusPicks : sum * play.BonusMultiplier,
                ["totalWin"] = prizes.Sum() * play.BonusMultiplier,
                ["totalbet"] = bet,
                ["spinResult"] = play.LastSpin?.DeepClone(),
                ["winType"] = level < 3 ? "Undefined" : WinType(game, prizes.Sum() * play.BonusMultiplier, bet),
            };
            if (level == 3)
                CloseBonus(userId, play);
            return WithUser(userId, reply);
        }

        private long Drawn(JsonNode game, string name)
        {
            var list = Setting(game, name).AsArray();
            return list[_random.Next(list.Count)].GetValue<long>();
        }

        /// <summary>An open bonus closes with what its picks won (times its multiplier) added to the balance.</summary>
        private void CloseBonus(string userId, Play play)
        {
            _balances[userId] = Balance(userId) + (play.BonusPrizes?.Sum() ?? 0) * play.BonusMultiplier;
            play.BonusPrizes = null;
            play.BonusLevel = play.BonusPicks = 0;
            play.BonusMultiplier = 1;
            play.BonusBoard = null;
        }

        /// <summary>
        /// "Undefined" for no win; else the highest of "winTypes" (the parts' ExtraWinType texts) whose ratio to the
        /// total bet the win reaches, or "NORMAL".
        /// </summary>
        private string WinType(JsonNode game, long win, long totalBet) => win == 0 ? "Undefined"
            : Setting(game, "winTypes").AsObject().Where(type => win >= type.Value.GetValue<long>() * totalBet)
                .OrderByDescending(type => type.Value.GetValue<long>()).Select(type => type.Key).FirstOrDefault() ?? "NORMAL";

        /// <summary>The spin of the window (icons line by line, as the client reads them) at the bet.</summary>
        private static JsonObject NewSpin(JsonArray window, long bet, int lines)
        {
            return new JsonObject
            {
                ["viewReels"] = window,
                ["bet"] = new JsonObject { ["value"] = bet },
                ["linesCount"] = lines,
                ["winAmount"] = 0,
                ["winLines"] = new JsonArray(),
                ["features"] = new JsonArray(),
            };
        }

        /// <summary>
        /// The custom cheat's window: with the cheat "CustomCheat", "cheatValue" holds the lines of icons the cheat
        /// panel leaves in the session ("{1,2,};{3,4,};"); a window of another size than the machine's is not used.
        /// </summary>
        private JsonArray CheatLines(JsonNode game, JsonObject body)
        {
            if (body?["cheat"]?.GetValue<string>() != "CustomCheat" || !(body["cheatValue"]?.GetValue<string>() is string text))
                return null;
            var lines = text.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim('{', '}').Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray()).ToArray();
            return lines.Length == Setting(game, "rows").GetValue<int>() && lines.All(line => line.Length == Setting(game, "reels").GetValue<int>())
                ? new JsonArray(lines.Select(line => (JsonNode) new JsonArray(line.Select(icon => (JsonNode) icon).ToArray())).ToArray())
                : null;
        }

        /// <summary>
        /// A window of icons, line by line, each drawn from "icons" as often as "weights" says: a spin's view, or the
        /// reels that a machine spins through.
        /// </summary>
        private JsonArray RandomLines(JsonNode game)
        {
            var icons = Setting(game, "icons").AsArray().Select(i => i.GetValue<int>()).ToArray();
            var weights = Setting(game, "weights").AsArray().Select(w => w.GetValue<int>()).ToArray();
            var reels = Setting(game, "reels").GetValue<int>();
            return new JsonArray(Enumerable.Range(0, Setting(game, "rows").GetValue<int>())
                .Select(row => (JsonNode) new JsonArray(Enumerable.Range(0, reels).Select(reel => (JsonNode) Draw(icons, weights)).ToArray()))
                .ToArray());
        }

        private int Draw(int[] icons, int[] weights)
        {
            var at = _random.Next(weights.Sum());
            var i = 0;
            while (at >= weights[i])
                at -= weights[i++];
            return icons[i];
        }

        private Play PlayOf(string userId, JsonNode game)
        {
            var key = (userId, game["id"].GetValue<int>());
            if (!_plays.ContainsKey(key))
                _plays[key] = new Play();
            return _plays[key];
        }

        /// <summary>Adds coins to the user's balance (a credited purchase; 0 credits nothing) and gives the user's level and status.</summary>
        public JsonObject Credit(string userId, long coins)
        {
            lock (_lock)
            {
                _balances[userId] = Balance(userId) + coins;
                return WithUser(userId, new JsonObject());
            }
        }

        private JsonObject WithUser(string userId, JsonObject reply)
        {
            reply["userLevel"] = new JsonObject { ["level"] = UserAccounts.NewUserLevel };
            reply["userStatus"] = new JsonObject { ["balanceInCoins"] = Balance(userId), ["experience"] = 0 };
            return reply;
        }

        private long Balance(string userId)
        {
            if (!_balances.ContainsKey(userId))
                _balances[userId] = _data["machine"]["balance"].GetValue<long>();
            return _balances[userId];
        }

        private long[] Bets(JsonNode game) => Setting(game, "bets").AsArray().Select(b => b.GetValue<long>()).ToArray();

        private JsonNode Setting(JsonNode game, string name) => game[name] ?? _data["machine"][name];
    }
}
