/*
 * Turns a level rush challenge response into start and finish levels plus an absolute UTC end
 * moment.
 */
using System;
using Slots.Common.API.Model.LevelRush;

namespace ZALVETIA.Common.UI.Model.LevelRush
{
    public class LevelRushChallengeInfo
    {
        public int FinishLevel { get; }
        public int StartLevel { get; }
        public DateTime TimeLeft { get; }

        public LevelRushChallengeInfo(LevelRushChallengeInfoResponse response)
        {
            FinishLevel = response.FinishLevel;
            StartLevel = response.StartLevel;
            // A positive TimeLeftSec of 90 gives the current UTC time plus 90 seconds; zero or
            // negative gives DateTime.MinValue, so the stored value is an end moment, not a
            // duration.
            TimeLeft = response.TimeLeftSec > 0 ? DateTime.UtcNow + TimeSpan.FromSeconds(response.TimeLeftSec) : DateTime.MinValue;
        }
    }
}
