/*
 * Collects the parts of a daily bonus win from the collect response and derives the total payout
 * from them.
 */
using Slots.Common.API.Model.DailyBonus;

namespace ZALVETIA.Common.Model.DailyBonus
{
    public class DailyBonusWinInfo
    {
        public int SegmentId { get; set; }
        public long HouseBonusAmount { get; set; }
        public long HousePercent { get; set; }
        public long DailyBonusAmount { get; set; }
        public long FriendsBonusAmount { get; set; }
        public long FriendsCount { get; set; }
        public int Multiplier { get; set; }
        public long TimeTillNextDailyBonus { get; set; }

        /// <summary>
        /// Adds the three bonus amounts and multiplies by the multiplier, treating anything below 1
        /// as 1: 100 + 50 + 20 with multiplier 0 gives 170, and with multiplier 2 gives 340.
        /// </summary>
        public long TotalWinAmount =>
            (DailyBonusAmount + FriendsBonusAmount + HouseBonusAmount) * (Multiplier < 1 ? 1 : Multiplier);

        /// <summary>
        /// Overwrites every field except FriendsCount, which keeps whatever value it had before.
        /// </summary>
        public void SetWinInfo(CollectDailyBonusResponse message)
        {
            SegmentId = message.WinningSegmentId;
            HouseBonusAmount = message.LikeAmount;
            HousePercent = message.LikePercent;
            DailyBonusAmount = message.Amount;
            FriendsBonusAmount = message.FriendsAmount;
            Multiplier = message.Multiplier;
            TimeTillNextDailyBonus = message.TimeTillNextBonus;
        }
    }
}
