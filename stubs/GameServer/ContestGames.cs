// Stand-in for the game's contest service: runs the one contest of games.json's "contest" (its sub-contest id, name,
// games, logo game, jackpot and prizes), from the server's start for its duration. The contest list holds it while it
// runs; the stand-in keeps no scores, so the user has no rank, no winnings and no place in its standings.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ContestGames
    {
        private readonly JsonObject _contest;
        private readonly DateTime _end;

        public ContestGames(JsonObject data, DateTime start)
        {
            _contest = data["contest"].AsObject();
            _end = start.AddMinutes(_contest["durationMinutes"].GetValue<int>());
        }

        private int SubContestId => _contest["subContestId"].GetValue<int>();

        /// <summary>Milliseconds to the contest's end, below zero once it has ended.</summary>
        private long TimeToFinish(DateTime now) => (long) (_end - now).TotalMilliseconds;

        /// <summary>The contest list ("" ), the user's winnings ("winnings") or a sub-contest's standings ("{id}").</summary>
        public Reply Answer(string rest, DateTime now)
        {
            if (rest == "winnings")
                return Reply.Ok(new JsonArray());
            if (rest == "")
                return Reply.Ok(TimeToFinish(now) > 0 ? new JsonArray(new JsonObject
                {
                    ["ContestListEntity"] = new JsonObject
                    {
                        ["SubContestId"] = SubContestId,
                        ["Name"] = _contest["name"].GetValue<string>(),
                        ["GameSubtypeId"] = _contest["games"].DeepClone(),
                        ["LogoGameSubTypeId"] = _contest["logoGame"].GetValue<int>(),
                        ["Duration"] = _contest["durationMinutes"].GetValue<int>() * 60000L,
                        ["Ttf"] = TimeToFinish(now),
                        ["Jackpot"] = _contest["jackpot"].GetValue<double>(),
                        ["PassedEligibilityThreshold"] = false,
                    },
                    ["Rank"] = 0,
                }) : new JsonArray());
            if (rest == SubContestId.ToString())
                return Reply.Ok(new JsonObject
                {
                    ["ClientContestInfoDto"] = new JsonObject
                    {
                        ["jackpot"] = _contest["jackpot"].GetValue<long>(),
                        ["prizes"] = _contest["prizes"].DeepClone(),
                        ["ttf"] = TimeToFinish(now),
                    },
                    ["HighScores"] = new JsonArray(),
                });
            return Reply.Error(404, 404, $"No contest {rest}");
        }
    }
}
