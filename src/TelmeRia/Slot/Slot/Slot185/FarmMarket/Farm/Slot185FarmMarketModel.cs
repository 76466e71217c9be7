/*
 * Holds the farm and market state of the Slot185 popup, built from a spin response and then
 * changed by server collect calls. InitState fills Currencies and PagesInfosList, with key 0 for
 * farm cards and key 1 for market bonuses. It must run once before the other calls, because a
 * second run makes Dictionary.Add throw on keys that already exist. BuyItem and CollectItem each
 * send a collect request through the request helper, copy the returned balances into Currencies
 * and then recompute which farm and market items are affordable. Whether the player has already
 * seen each state change is kept in the shared SlotStoreItemsStorage, which is flushed after init,
 * after market refreshes and on Dispose.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using TelmeRia.Core.ReelNetAPI;
    using Market;

    using Slots.Common.API.Model.Machine;
    using Slots.Common.Utils;

    using Monosyne.Ext;

    using XLog;

    internal class Slot185FarmMarketModel : IDisposable
    {
        /// <summary>
        /// Upper bound for card progress; larger values are capped before the progress state is
        /// derived from them.
        /// </summary>
        private const int MaxProgressValue = 100;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot185FarmMarketModel));

        /// <summary>
        /// Its token goes with every collect request; once cancellation is requested, a response
        /// that still arrives is discarded and the method returns null.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly SlotStoreItemsStorage _storage;
        private readonly Slot185RequestHelperComponent _requestHelper;

        /// <summary>
        /// Called with false by CheckAnyReadyToCropItem when no farm card is still ready to crop;
        /// this class never raises it with true.
        /// </summary>
        public Action<bool> UpdateCropState;

        public Dictionary<FarmCurrencyType, FarmCurrencyInfo> Currencies { get; }
        /// <summary>
        /// Key 0 holds the farm cards (Slot185FarmPageItemInfo) and key 1 the market bonuses
        /// (Slot185MarketPageBonusInfo); later code casts the entries to these types.
        /// </summary>
        public Dictionary<int, List<SlotStoreItemInfo>> PagesInfosList { get; }
        public bool IsTutorialActive { get; private set; }
        public int CurrentPageId { get; private set; }
        /// <summary>
        /// Summed over every successful BuyItem during this model's life and never reset here.
        /// </summary>
        public double BuyItemWinAmount { get; private set; }

        public Slot185FarmMarketModel(SlotStoreItemsStorage storage, Slot185RequestHelperComponent requestHelper,
            CancellationTokenSource cancellationTokenSource)
        {
            _storage = storage;
            PagesInfosList = new Dictionary<int, List<SlotStoreItemInfo>>();
            Currencies = new Dictionary<FarmCurrencyType, FarmCurrencyInfo>();
            _requestHelper = requestHelper;
            _cancellationTokenSource = cancellationTokenSource;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the caller must await it before reading Currencies,
        /// PagesInfosList or CurrentPageId.
        /// </summary>
        public Task InitState(SpinResponse response, int dropsAmount)
        {
            return Task.Run(() =>
            {
                IsTutorialActive = response.IsTutorialActive;
                // All currencies are registered first because UpdateVeggiesAmount sets Quantity
                // through the indexer getter, which throws KeyNotFoundException for a type that
                // was not added here.
                Currencies.Add(FarmCurrencyType.Drop, new FarmCurrencyInfo(FarmCurrencyType.Drop, dropsAmount));
                Slot185Constants.FarmPageCurrency
                    .ForEach(currency => Currencies.Add(currency, new FarmCurrencyInfo(currency, 0)));

                var currencyBalance = response.GetCurrencyBalanceFeature();
                UpdateVeggiesAmount(currencyBalance);

                var book = response.GetBookFeature();
                CurrentPageId = book.currentPage;
                // The farm is parsed with the drop count as its budget; the market parse must
                // follow the balance update above because it prices bonuses in veggie amounts.
                ParseFarmServerResponse(book.pages[0], dropsAmount);
                ParseMarketServerResponse(book.pages[1]);
                _storage.Flush();
            });
        }

        /// <summary>
        /// Records both the shown flag and the state; only the SetItemState call passes flush true,
        /// and that one write saves both changes.
        /// </summary>
        public void SetItemStateWasShowed(int pageId, int itemId, int state, bool wasShowed)
        {
            _storage.SetItemStateWasShowed(itemId, pageId, wasShowed);
            _storage.SetItemState(itemId, pageId, state, true);
        }

        /// <summary>
        /// Buys a farm card. The server's gemsCount replaces the drop balance, collectWin is added
        /// to BuyItemWinAmount, and the card becomes WasBought and takes its prize and progress
        /// from the returned card message. Every farm card is then checked again against the new
        /// drop balance, while bought cards keep their state.
        /// </summary>
        public async Task<SlotStoreItemInfo> BuyItem(int pageId, int itemId)
        {
            var collectResult = await _requestHelper.CollectItemOnPageAsync(itemId, pageId, _cancellationTokenSource.Token);
            if (collectResult == null || _cancellationTokenSource.IsCancellationRequested)
            {
                return null;
            }
            Currencies[FarmCurrencyType.Drop].Quantity = collectResult.gemsCount;
            BuyItemWinAmount += collectResult.collectWin;
            var itemInfo = (Slot185FarmPageItemInfo)PagesInfosList[pageId].Find(item => item.ItemId == itemId);
            itemInfo.ItemState = StoreItemState.WasBought;
            UpdateFarmPageItemInfoWithCardMessage(itemInfo, collectResult.CardMessage);
            UpdateFarmItemsAvailabilityToBuy(GetVeggieAmount(FarmCurrencyType.Drop));
            return itemInfo;
        }

        /// <summary>
        /// A NullReferenceException from CollectItemAsync, for example when the item id is not on
        /// the page and Find returns null, is logged and becomes a null result, the same value a
        /// failed or cancelled request gives.
        /// </summary>
        public async Task<Slot185FarmPageItemInfo> CollectItem(int pageId, int itemId)
        {
            try
            {
                return await CollectItemAsync(pageId, itemId);
            }
            catch (NullReferenceException e)
            {
                Log.Error("Failed to process CollectItem in Farm", e);
                return null;
            }
        }

        /// <summary>
        /// Crops a farm card. The server's balances overwrite each currency, and the card gets its
        /// new price and goes back to no progress with state Unknown, so UpdateAvailabilityToBuy
        /// judges it against the drop balance again instead of leaving it WasBought.
        /// </summary>
        private async Task<Slot185FarmPageItemInfo> CollectItemAsync(int pageId, int itemId)
        {
            var itemInfo = (Slot185FarmPageItemInfo)PagesInfosList[pageId].Find(item => item.ItemId == itemId);
            var collectResult =
                await _requestHelper.CollectItemOnPageAsync(itemInfo.ItemId, pageId, _cancellationTokenSource.Token);
            if (collectResult == null || _cancellationTokenSource.IsCancellationRequested)
            {
                return null;
            }
            collectResult.CurrencyBalance.ForEach(currency =>
            {
                Currencies[GetFarmCurrencyTypeFromString(currency.type)].Quantity = currency.balance;
            });
            itemInfo.ItemPrice = collectResult.CardMessage.CardPrice;
            itemInfo.ProgressState = FarmPageItemProgress.NoProgress;
            itemInfo.Progress = 0;
            itemInfo.ItemState = StoreItemState.Unknown;
            UpdateAvailabilityToBuy(itemInfo, GetVeggieAmount(FarmCurrencyType.Drop));
            // Veggie balances may have grown, so the affordability of market bonuses is recomputed
            // and flushed.
            UpdateMarketItemsAvailabilityToBuy();
            CheckAnyReadyToCropItem();
            return itemInfo;
        }

        private void CheckAnyReadyToCropItem()
        {
            // The cast uses ?. so a null entry counts as not ready; the callback fires only when
            // no card is ReadyToCrop.
            if (PagesInfosList[0].All(item => ((Slot185FarmPageItemInfo)item)?.ProgressState != FarmPageItemProgress.ReadyToCrop))
            {
                UpdateCropState?.Invoke(false);
            }
        }

        private void UpdateVeggiesAmount(IList<Currency> currencies)
        {
            currencies.ForEach(item => { Currencies[GetFarmCurrencyTypeFromString(item.type)].Quantity = item.balance; });
        }

        /// <summary>
        /// Server type strings are lower-cased before parsing, and FarmCurrencyType.Unknown is
        /// passed as the fallback.
        /// </summary>
        private FarmCurrencyType GetFarmCurrencyTypeFromString(string type)
        {
            return type.ToLowerInvariant().ParseValuedEnum(FarmCurrencyType.Unknown);
        }

        /// <summary>
        /// Returns 0 when the currency was never registered.
        /// </summary>
        private int GetVeggieAmount(FarmCurrencyType type)
        {
            Currencies.TryGetValue(type, out FarmCurrencyInfo info);
            return info?.Quantity ?? 0;
        }

        /// <summary>
        /// Builds one card for each entry of cardPrices and uses the list index as ItemId. A price
        /// of 0 marks a card that was already bought, and only bought cards look up their
        /// FarmCardMessage by CardId for prize and progress. For example, prices [0, 40] with 30
        /// drops give card 0 WasBought and card 1 CanNotBuy.
        /// </summary>
        private void ParseFarmServerResponse(BookPage farmPage, int currencyValue)
        {
            var items = new List<SlotStoreItemInfo>();
            int length = farmPage.cardPrices.Count;
            for (int i = 0; i < length; i++)
            {
                var price = farmPage.cardPrices[i];
                var itemInfo = new Slot185FarmPageItemInfo
                {
                    ItemPrice = price,
                    ItemId = i
                };
                itemInfo.ItemState = price == 0 ? StoreItemState.WasBought : itemInfo.ItemState;
                UpdateAvailabilityToBuy(itemInfo, currencyValue);
                if (itemInfo.ItemState == StoreItemState.WasBought)
                {
                    var cardMessage = farmPage.farmCardMessages.Find(x => x.CardId == i);
                    UpdateFarmPageItemInfoWithCardMessage(itemInfo, cardMessage);
                }
                items.Add(itemInfo);
            }
            PagesInfosList.Add(0, items);
        }

        /// <summary>
        /// WasBought is final here; any other state becomes CanNotBuy when the price exceeds the
        /// amount and CanBuy otherwise, so a price of 5 with an amount of 5 gives CanBuy.
        /// </summary>
        private void UpdateAvailabilityToBuy(SlotStoreItemInfo itemInfo, int currencyValue)
        {
            if (itemInfo.ItemState != StoreItemState.WasBought)
            {
                itemInfo.ItemState = itemInfo.ItemPrice > currencyValue ?  StoreItemState.CanNotBuy : StoreItemState.CanBuy;
            }
        }

        private void UpdateFarmPageItemInfoWithCardMessage(Slot185FarmPageItemInfo itemInfo, FarmCardMessage cardMessage)
        {
            itemInfo.PrizeValue = cardMessage.PrizeValue;
            itemInfo.Type = cardMessage.PrizeType.ToLowerInvariant().ParseValuedEnum(FarmCurrencyType.Unknown);
            // Progress is capped at MaxProgressValue and then integer-divided by 50, so 30 gives
            // state 0, 75 gives 1, and 100 or more gives 2.
            itemInfo.Progress = Math.Min(cardMessage.CardProgress, MaxProgressValue);
            itemInfo.ProgressState = (FarmPageItemProgress)(itemInfo.Progress / 50);
            var storedItemInfo = _storage.GetStoreItemInfo(itemInfo.ItemId, 0);
            // If storage already holds this progress state as shown, the view is told to skip the
            // transition. Otherwise the new state is recorded as shown at once while
            // ChangeOfStateWasShown stays false, so the view plays the change on this load only.
            // None of these writes is flushed here.
            if (storedItemInfo.State == (int)itemInfo.ProgressState && storedItemInfo.StateWasShowed)
            {
                itemInfo.ChangeOfStateWasShown = true;
                return;
            }
            _storage.SetItemState(itemInfo.ItemId, 0, (int)itemInfo.ProgressState);
            _storage.SetItemStateWasShowed(itemInfo.ItemId, 0, true);
        }

        /// <summary>
        /// Builds one Slot185MarketPageBonusInfo for each farmMarketCardMessages entry. Each bonus
        /// gets one child per price component plus filler children for the corn, tomato or eggplant
        /// slots that are left, so a bonus whose price uses distinct veggie types ends up with
        /// exactly three children.
        /// </summary>
        private void ParseMarketServerResponse(BookPage marketPage)
        {
            var items = new List<SlotStoreItemInfo>();
            int bonusGamesCount = marketPage.farmMarketCardMessages.Count;
            int bonusGameIndex = 0;
            while (bonusGameIndex < bonusGamesCount)
            {
                var farmCardMessage = marketPage.farmMarketCardMessages[bonusGameIndex];
                var bonusInfo = new Slot185MarketPageBonusInfo { ItemId = bonusGameIndex };
                var priceItemsCount = farmCardMessage.ComplexPrice.Count;
                var bonusItemCanBeBuy = true;
                var emptyPriceItems = new List<FarmCurrencyType>
                {
                    FarmCurrencyType.Corn,
                    FarmCurrencyType.Eggplant,
                    FarmCurrencyType.Tomato
                };
                for (var i = 0; i < priceItemsCount; i++)
                {
                    var priceItem = farmCardMessage.ComplexPrice[i];
                    var bonusItemInfo = new Slot185MarketPageBonusItemInfo
                    {
                        Type = priceItem.type.ToLowerInvariant().ParseValuedEnum(FarmCurrencyType.Unknown),
                        ItemPrice = priceItem.balance
                    };
                    // A child's id is bonusGameIndex * bonusGamesCount plus its type offset. With
                    // three bonuses, the tomato price of bonus 1 gets 1 * 3 + 1 = 4, which matches
                    // the box_4 node the market page binds for that slot.
                    bonusItemInfo.ItemId =
                        bonusGameIndex * bonusGamesCount + GetBonusItemOffsetByType(bonusItemInfo.Type);
                    emptyPriceItems.Remove(bonusItemInfo.Type);
                    UpdateAvailabilityToBuy(bonusItemInfo, GetVeggieAmount(bonusItemInfo.Type));
                    // A bonus is buyable only if every priced child is; a bonus with no price
                    // components stays CanBuy.
                    bonusItemCanBeBuy = bonusItemCanBeBuy && bonusItemInfo.ItemState == StoreItemState.CanBuy;
                    var storedItemInfo = _storage.GetStoreItemInfo(bonusItemInfo.ItemId, 1);
                    // A child already marked as shown skips its transition; any other child is
                    // marked as shown now, so its animation plays on this load only.
                    if (storedItemInfo.StateWasShowed)
                    {
                        bonusItemInfo.ChangeOfStateWasShown = true;
                    }
                    else
                    {
                        _storage.SetItemStateWasShowed(bonusItemInfo.ItemId, 1, true);
                    }
                    bonusInfo.ChildItemsInfo.Add(bonusItemInfo);
                }
                // Filler children keep the default ItemState and a price of 0 and are flagged as
                // shown; UpdateMarketItemsAvailabilityToBuy skips them because of that default
                // state.
                emptyPriceItems.ForEach(x => bonusInfo.ChildItemsInfo.Add(new Slot185MarketPageBonusItemInfo
                {
                    Type = x,
                    ItemId = bonusGameIndex * bonusGamesCount + GetBonusItemOffsetByType(x),
                    ChangeOfStateWasShown = true
                }));
                bonusInfo.ItemState = bonusItemCanBeBuy ? StoreItemState.CanBuy : StoreItemState.CanNotBuy;
                // The bonus's own shown flag is stored on page 1 under StoreId (ItemId * 10),
                // separate from the child ids.
                var storedBonusItemInfo = _storage.GetStoreItemInfo(bonusInfo.StoreId, 1);
                if (storedBonusItemInfo.StateWasShowed)
                {
                    bonusInfo.ChangeOfStateWasShown = true;
                }
                else
                {
                    _storage.SetItemStateWasShowed(bonusInfo.StoreId, 1, true);
                }
                items.Add(bonusInfo);
                bonusGameIndex += 1;
            }
            PagesInfosList.Add(1, items);
        }

        /// <summary>
        /// Checks every farm card again against the drop count; bought cards are left as they are.
        /// </summary>
        private void UpdateFarmItemsAvailabilityToBuy(int dropsCount)
        {
            foreach (var item in PagesInfosList[0])
            {
                UpdateAvailabilityToBuy(item, dropsCount);
            }
        }

        private void UpdateMarketItemsAvailabilityToBuy()
        {
            foreach (var pageInfo in PagesInfosList[1].Cast<Slot185MarketPageBonusInfo>())
            {
                var bonusItemCanBeBuy = true;
                foreach (var childItemInfo in pageInfo.ChildItemsInfo)
                {
                    // Only children whose state differs from default(StoreItemState) are checked
                    // again and count toward the bonus state, which leaves out the filler
                    // children.
                    if (childItemInfo.ItemState != default(StoreItemState))
                    {
                        var prevState = childItemInfo.ItemState;
                        UpdateAvailabilityToBuy(childItemInfo, GetVeggieAmount(childItemInfo.Type));
                        bonusItemCanBeBuy = bonusItemCanBeBuy && childItemInfo.ItemState == StoreItemState.CanBuy;
                        // A state that did not change is flagged as already shown. A changed state
                        // clears the flag so the page animates it, and storage records it as shown
                        // for later loads.
                        if (prevState == childItemInfo.ItemState)
                        {
                            childItemInfo.ChangeOfStateWasShown = true;
                        }
                        else
                        {
                            childItemInfo.ChangeOfStateWasShown = false;
                            _storage.SetItemStateWasShowed(childItemInfo.ItemId, 1, true);
                        }
                    }
                }
                pageInfo.ItemState = bonusItemCanBeBuy ? StoreItemState.CanBuy : StoreItemState.CanNotBuy;
            }
            // Writes every shown-flag change made by the collect that started this refresh.
            _storage.Flush();
        }

        /// <summary>
        /// Corn maps to 0, tomato to 1 and eggplant to 2; any other type, Unknown included, also
        /// maps to 0.
        /// </summary>
        private int GetBonusItemOffsetByType(FarmCurrencyType type)
        {
            var offset = 0;
            switch (type)
            {
                case FarmCurrencyType.Corn:
                    offset = 0;
                    break;
                case FarmCurrencyType.Tomato:
                    offset = 1;
                    break;
                case FarmCurrencyType.Eggplant:
                    offset = 2;
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Only flushes pending storage changes; it leaves the cancellation source and the callback
        /// alone.
        /// </summary>
        public void Dispose()
        {
            _storage.Flush();
        }
    }
}
