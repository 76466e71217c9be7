// Stand-in for the game's machine service ("game-service/machines/{id}/...", the client's own paths): a user's state on a
// machine (balance, bets, last spin), a spin (a random reel view of the machine's icon ids, the bet taken from the
// balance, never a win) and the bonus steps (a plain answer that ends the bonus) and the market collects (an item that wins nothing). No machine's game is here: no wins,
// free spins or bonuses. Reels, rows, lines, icon ids, bets and the starting balance are games.json's "machine" (a game
// may give its own); no part gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class MachineGames
    {
        public const string Path = "/game-service/machines/";

        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private readonly JsonObject _data;
        private readonly Dictionary<string, long> _balances = new Dictionary<string, long>();
        private readonly Dictionary<(string, int), JsonObject> _lastSpins = new Dictionary<(string, int), JsonObject>();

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
                switch (method + " " + parts[1].TrimEnd('/'))
                {
                    case "GET state":
                    case "POST bonus/cancel-restore":
                        return Reply.Ok(State(userId, game));
                    case "POST spin":
                        return Spin(userId, game, body);
                    case "POST bonus":
                        return Reply.Ok(WithUser(userId, new JsonObject
                        {
                            ["bonusState"] = "CLOSED",
                            ["totalWin"] = 0,
                            ["spinResult"] = LastSpin(userId, game).DeepClone(),
                            ["winType"] = "Undefined",
                        }));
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

        private JsonObject State(string userId, JsonNode game) => WithUser(userId, new JsonObject
        {
            ["bonusLevel"] = 0,
            ["bonusGameCompleted"] = true,
            ["lastSpinResult"] = LastSpin(userId, game).DeepClone(),
            ["spinedReels"] = RandomLines(game),
            ["payTable"] = new JsonArray(),
            ["gameFeatures"] = new JsonArray(Bets(game).Select((bet, i) => (JsonNode) new JsonObject
            {
                ["id"] = i + 1, ["levelId"] = 1, ["value"] = bet, ["type"] = "Bet",
            }).ToArray()),
        });

        /// <summary>Bet ids are 1.. in the order of the bets; the lines count is 1 up to the machine's lines.</summary>
        private Reply Spin(string userId, JsonNode game, JsonObject body)
        {
            var bets = Bets(game);
            var betId = body?["betId"]?.GetValue<int>() ?? 0;
            var lines = body?["linesCount"]?.GetValue<int>() ?? 0;
            if (betId < 1 || betId > bets.Length || lines < 1 || lines > Setting(game, "lines").GetValue<int>())
                return Reply.Error(400, -1, $"No bet {betId} on {lines} lines");
            var total = bets[betId - 1] * lines;
            if (Balance(userId) < total)
                return Reply.Error(400, -1, "The balance is below the bet");

            _balances[userId] -= total;
            var spin = NewSpin(game, bets[betId - 1], lines);
            _lastSpins[(userId, game["id"].GetValue<int>())] = spin;
            return Reply.Ok(WithUser(userId, new JsonObject { ["spinResult"] = spin.DeepClone(), ["winType"] = "Undefined" }));
        }

        private JsonObject LastSpin(string userId, JsonNode game) =>
            _lastSpins.TryGetValue((userId, game["id"].GetValue<int>()), out var spin) ? spin : NewSpin(game, 0, Setting(game, "lines").GetValue<int>());

        /// <summary>The visible icons line by line, as the client reads them.</summary>
        private JsonObject NewSpin(JsonNode game, long bet, int lines)
        {
            return new JsonObject
            {
                ["viewReels"] = RandomLines(game),
                ["bet"] = new JsonObject { ["value"] = bet },
                ["linesCount"] = lines,
                ["winAmount"] = 0,
                ["winLines"] = new JsonArray(),
                ["features"] = new JsonArray(),
            };
        }

        /// <summary>A window of random icons, line by line: a spin's view, or the reels that a machine spins through.</summary>
        private JsonArray RandomLines(JsonNode game)
        {
            var icons = Setting(game, "icons").AsArray().Select(i => i.GetValue<int>()).ToArray();
            var reels = Setting(game, "reels").GetValue<int>();
            return new JsonArray(Enumerable.Range(0, Setting(game, "rows").GetValue<int>())
                .Select(row => (JsonNode) new JsonArray(Enumerable.Range(0, reels).Select(reel => (JsonNode) icons[_random.Next(icons.Length)]).ToArray()))
                .ToArray());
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
