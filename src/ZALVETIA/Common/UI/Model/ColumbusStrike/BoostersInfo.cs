/*
 * Tracks booster counts for mega bombs and freezes plus the UTC moment an active freeze ends.
 * Counts start from the server data and can later be overwritten per product type or increased
 * after a purchase.
 */
using System;
using Slots.Common.API.Model.BombStrike;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class BoostersInfo
    {
        public int MegaBombsCount { get; private set; }

        public int FreezesCount { get; private set; }

        public DateTime ActiveFreezeDuration { get; }

        /// <summary>
        /// Checked against the clock on every read, so the value flips to false once the end time
        /// passes.
        /// </summary>
        public bool IsFreezeActive => ActiveFreezeDuration >= DateTime.UtcNow;

        public BoostersInfo(BoostersData boostersData)
        {
            MegaBombsCount = boostersData?.MegaBombs ?? 0;
            FreezesCount = boostersData?.Freezes ?? 0;

            // When boostersData is null the lifted comparison is false, as it is for a zero or
            // negative duration; the end time is then set to now, which makes IsFreezeActive false
            // soon afterward.
            ActiveFreezeDuration = boostersData?.FreezeDuration > 0
                ? DateTime.UtcNow + TimeSpan.FromMilliseconds(boostersData.FreezeDuration)
                : DateTime.UtcNow;
        }

        /// <summary>
        /// Replaces the count with an absolute amount; any product type other than Megabomb or
        /// Freeze is ignored.
        /// </summary>
        public void UpdateBoosterAmount(Slots.Common.PaymentsV2.ProductType boosterType, int amount)
        {
            switch (boosterType)
            {
                case Slots.Common.PaymentsV2.ProductType.Megabomb:
                    MegaBombsCount = amount;
                    break;

                case Slots.Common.PaymentsV2.ProductType.Freeze:
                    FreezesCount = amount;
                    break;
            }
        }

        /// <summary>
        /// Adds deltas instead of replacing, e.g. 2 mega bombs plus a purchase of 3 gives 5.
        /// </summary>
        public void UpdateBoosterAfterPurchase(int megaBombs, int timerFreeze)
        {
            MegaBombsCount += megaBombs;
            FreezesCount += timerFreeze;
        }
    }
}
