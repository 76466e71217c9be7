/*
 * A disposable view contract for the daily store bonus: show an amount, signal the press and the
 * finished collection, and expose a collect-click event.
 */
using System;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.DailyStoreBonus
{
    public interface IDailyStoreBonusControl : IDisposable
    {
        void ShowDailyStoreBonus(long amount);
        void CollectDailyStoreBonusPressed();
        void DailyStoreBonusCollected();
        event Action CollectDailyBonusClicked;
    }
}
