/*
 * Connects the farm market popup view to its model. Init awaits the model's state build, hands the
 * resulting snapshot to the view and subscribes to the view's buy, collect and close events.
 * Closing unsubscribes all three and disposes the model, which flushes storage.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    using System.Linq;

    using TelmeRia.Core.ReelNetAPI;
    using Farm;

    internal class Slot185FarmMarketPresenter
    {
        private readonly Slot185FarmMarketPopup _view;
        private readonly Slot185FarmMarketModel _model;

        public Slot185FarmMarketPresenter(Slot185FarmMarketPopup view, Slot185FarmMarketModel model)
        {
            _view = view;
            _model = model;
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions; the view
        /// handlers are attached only once the model is ready.
        /// </summary>
        public async void Init(SpinResponse response, int dropsAmount)
        {
            await _model.InitState(response, dropsAmount);
            var info = new Slot185FarmMarketPopupInfo
            {
                IsTutorialActive = _model.IsTutorialActive,
                PageItems = _model.PagesInfosList,
                Currencies = _model.Currencies.Values.ToList(),
                CurrentPageId = _model.CurrentPageId
            };

            _view.BuyItemClicked += OnBuyItemClicked;
            _view.CollectItemClicked += OnCollectItemClicked;
            _view.CloseFarmMarket += OnCloseView;
            _view.Init(info);
        }

        private async void OnBuyItemClicked(int pageId, int itemId)
        {
            // Clicks stay blocked for the whole server round trip and are restored whether or not
            // the model returns an item.
            _view.PreventClicks();
            var itemInfo = await _model.BuyItem(pageId, itemId);
            if (itemInfo != null)
            {
                _view.BuyItem(itemInfo, _model.Currencies[FarmCurrencyType.Drop].Quantity, _model.BuyItemWinAmount);
                // Stores state 0 as shown for the bought card and flushes.
                _model.SetItemStateWasShowed(pageId, itemId, 0, true);
            }
            _view.RestoreClickState();
        }

        private async void OnCollectItemClicked(int pageId, int itemId)
        {
            _view.PreventClicks();
            var itemInfo = await _model.CollectItem(pageId, itemId);
            if (itemInfo != null)
            {
                _view.CollectItem(itemInfo, _model.Currencies.Values.ToList(), _model.PagesInfosList[1]);
                // Stores state -1, the same value storage gives new entries, with shown set to
                // false, and flushes.
                _model.SetItemStateWasShowed(pageId, itemId, -1, false);
            }
            _view.RestoreClickState();
        }

        private void OnCloseView()
        {
            _view.BuyItemClicked -= OnBuyItemClicked;
            _view.CollectItemClicked -= OnCollectItemClicked;
            _view.CloseFarmMarket -= OnCloseView;
            _model.Dispose();
        }
    }
}
