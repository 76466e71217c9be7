/*
 * Plain data passed to the popup's Init: the items for each page id, the currency amounts, the
 * starting page and the tutorial flag.
 */
using System.Collections.Generic;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    public class Slot185FarmMarketPopupInfo
    {
        public Dictionary<int, List<SlotStoreItemInfo>> PageItems;
        public List<FarmCurrencyInfo> Currencies;
        public int CurrentPageId;
        public bool IsTutorialActive;
    }
}
