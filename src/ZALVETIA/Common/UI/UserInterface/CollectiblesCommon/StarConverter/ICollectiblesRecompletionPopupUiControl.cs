/*
 * Disposable recompletion control. It raises close and claim events and has a write-only stars
 * balance, a Hidden flag, a chest UiControl slot and a power items count.
 */
using System;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public interface ICollectiblesRecompletionPopupUiControl : IDisposable
    {
        event Action CloseClicked;
        event Action ClaimClicked;
        int StarsBalance { set; }
        bool Hidden { get; set; }
        void SetChestType(UiControl chestUiControl);
        void SetPowerItemsAmount(int itemsAmount);
    }
}
