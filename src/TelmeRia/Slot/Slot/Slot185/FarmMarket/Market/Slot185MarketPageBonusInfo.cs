/*
 * Market bonus data: one bonus entry together with its price children, one for each veggie.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Market
{
    using System.Collections.Generic;

    public class Slot185MarketPageBonusInfo : SlotStoreItemInfo
    {
        public int StoreId
        {
            get
            {
                // Set lazily to ItemId * 10, so ItemId 3 gives 30; only positive values are kept,
                // so ItemId 0 computes 0 again on every read.
                _storeId = _storeId > 0 ? _storeId : ItemId * 10;
                return _storeId;
            }
        }
        private int _storeId = -1;

        public List<Slot185MarketPageBonusItemInfo> ChildItemsInfo = new List<Slot185MarketPageBonusItemInfo>();
    }

    public class Slot185MarketPageBonusItemInfo : SlotStoreItemInfo
    {
        public FarmCurrencyType Type = FarmCurrencyType.Unknown;
    }
}
