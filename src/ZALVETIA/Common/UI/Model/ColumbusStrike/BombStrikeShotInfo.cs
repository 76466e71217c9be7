/*
 * Wraps one shot response together with its two reward sets; when the response is null, every
 * numeric value becomes 0.
 */
using System;
using Slots.Common.API.Model.BombStrike;
using Slots.Common.RewardsCommon.SkuModel;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class BombStrikeShotInfo
    {
        /// <summary>
        /// TargetId is the only settable value and can be reassigned after construction.
        /// </summary>
        public int TargetId { get; set; }
        public int Health { get; }
        public int TotalHealth { get; }
        public TimeSpan TimeToRepair { get; }
        /// <summary>
        /// With a null response, Health and TotalHealth are both 0, so IsDefeated is true and
        /// IsDemaged is false.
        /// </summary>
        public bool IsDefeated => Health == 0;
        public bool IsDemaged => Health < TotalHealth;
        public SkuRewards Rewards { get; }
        public SkuRewards BoardRewards { get; }
        public int RegularLeftBombAmount { get; }
        public int PurchasedLeftBombAmount { get; }
        public int ShotCoinsReward { get; }

        public BombStrikeShotInfo(BombStrikeShotResponse response, SkuRewards rewards, SkuRewards boardRewards)
        {
            TargetId = response?.TargetId ?? 0;
            Health = response?.Health ?? 0;
            TotalHealth = response?.TotalHealth ?? 0;
            RegularLeftBombAmount = response?.RegularBombs ?? 0;
            PurchasedLeftBombAmount = response?.PurchasedBombs ?? 0;
            ShotCoinsReward = response?.SqueezyCoins ?? 0;
            // TimeLeft is kept as a relative duration in milliseconds, not turned into an absolute
            // time; a null response gives TimeSpan.Zero.
            TimeToRepair = TimeSpan.FromMilliseconds(response?.TimeLeft ?? 0);
            Rewards = rewards;
            BoardRewards = boardRewards;
        }
    }
}
