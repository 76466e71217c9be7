/*
 * A level range from a start level to a finish level, with the time left held in TimeLeftSec.
 */
namespace Slots.Common.API.Model.LevelRush
{
    public class LevelRushChallengeInfoResponse
    {
        public int FinishLevel { get; set; }
        public int StartLevel { get; set; }
        public long TimeLeftSec { get; set; }
    }
}
