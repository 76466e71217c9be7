/*
 * Turns a bomb inventory response into bomb counts, capacity and absolute UTC expiry times,
 * computed from now at construction.
 */
using System;
using Slots.Common.API.Model.BombStrike;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class BombStrikeInventoryInfo
    {
        public int RegularBombAmount { get; }
        public int PurchasedBombAmount { get; }
        public int BombCapacity { get; }
        public DateTime ExpirationTime { get; }
        public DateTime DoubleBombsExpirationTime { get; }

        public BombStrikeInventoryInfo(BombStrikeInventoryResponse response)
        {
            RegularBombAmount = response.RegularBombs;
            PurchasedBombAmount = response.PurchasedBombs;
            BombCapacity = response.BombCapacity;
            // GameTime is read as milliseconds remaining: 60000 gives UtcNow plus one minute, and
            // zero or negative gives DateTime.MinValue.
            ExpirationTime = response.GameTime > 0
                ? DateTime.UtcNow + TimeSpan.FromMilliseconds(response.GameTime)
                : DateTime.MinValue;

            // Same rule for DoubleBombsTime, measured from a fresh UtcNow read.
            DoubleBombsExpirationTime = response.DoubleBombsTime > 0
                ? DateTime.UtcNow + TimeSpan.FromMilliseconds(response.DoubleBombsTime)
                : DateTime.MinValue;
        }
    }
}
