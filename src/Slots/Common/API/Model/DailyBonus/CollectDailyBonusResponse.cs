/*
 * The result of collecting the daily bonus: an amount with friends and like parts, a like percent,
 * a multiplier, the winning segment id, and the time until the next bonus.
 */
namespace Slots.Common.API.Model.DailyBonus
{
    public class CollectDailyBonusResponse
    {
        public long Amount { get; set; }
        public long FriendsAmount { get; set; }
        public long LikeAmount { get; set; }
        public long LikePercent { get; set; }
        public int Multiplier { get; set; }
        public long TimeTillNextBonus { get; set; }
        public int WinningSegmentId { get; set; }
    }
}
