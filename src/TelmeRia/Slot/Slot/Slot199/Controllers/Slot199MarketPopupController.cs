/*
 * Opens the market popup when an OpenMarketEvent arrives. It first fetches the start-game response
 * and refreshes the market model, then creates and initializes the popup and keeps it shown until
 * it closes. While the popup is open, buy clicks run a buy animation, send a collect request and
 * animate the affected feature, and MarketModelUpdatedEvent currency values are passed to the
 * popup. Two LockWithCancellation instances control the flow: one wraps each whole Show, and the
 * other wraps each purchase and is replaced after every popup closes. The controller registers
 * itself as a listener in the constructor and unregisters in Dispose.
 */
using System.Linq;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.SlotMarket;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Core;
using System;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    internal class Slot199MarketPopupController : IListener<OpenMarketEvent>, IListener<MarketModelUpdatedEvent>, IDisposable
    {
        private readonly MachineEnvironment _machineEnvironment;
        private readonly SlotPopupController _popupController;
        private readonly ISlotMarketRequestHelper _marketRequestDataProviderComponent;
        private readonly IMarketDataProviderComponent _marketDataProviderComponent;
        private readonly IMarketFeaturesConfig _marketFeaturesConfig;
        private readonly IParticleAnimationProvider _particleAnimationProvider;
        /// <summary>
        /// Each Show holds this lock for its entire run, from the start-game request until the
        /// popup closes.
        /// </summary>
        private readonly LockWithCancellation _showLock = new LockWithCancellation();
        /// <summary>
        /// This field is not readonly because Show disposes the instance and swaps in a fresh one
        /// after each popup closes.
        /// </summary>
        private LockWithCancellation _buyButtonLockWithCancellation = new LockWithCancellation();
        private Slot199MarketPopup _currentMarketPopup;

        public Slot199MarketPopupController(ISlotMarketRequestHelper marketRequestDataProviderComponent,
            IMarketDataProviderComponent marketDataProviderComponent, MachineEnvironment machineEnvironment,
            IMarketFeaturesConfig marketFeaturesConfig, IParticleAnimationProvider particleAnimationProvider)
        {
            _marketRequestDataProviderComponent = marketRequestDataProviderComponent;
            _marketDataProviderComponent = marketDataProviderComponent;
            _machineEnvironment = machineEnvironment;
            _marketFeaturesConfig = marketFeaturesConfig;
            _particleAnimationProvider = particleAnimationProvider;

            _popupController = new SlotPopupController(_machineEnvironment.EventAggregator);
            _machineEnvironment.EventAggregator.AddListener(this);
        }

        /// <summary>
        /// Returns without opening anything when there is no spin response or when cancellation was
        /// already requested. OperationCanceledException is swallowed, so a cancelled show simply
        /// ends.
        /// </summary>
        public async void Show()
        {
            try
            {
                using (await _showLock.ExecuteWithCancellationAsync())
                {
                    var startGameResponse = await _marketRequestDataProviderComponent.GetStartGameResponseAsync();
                    var spinResponse = startGameResponse?.SpinResponse;

                    if (spinResponse == null)
                    {
                        return;
                    }

                    // The model is refreshed before the popup is created, so Init receives the
                    // current CurrentModel.
                    _marketDataProviderComponent.TryUpdateModel(spinResponse);

                    if (_machineEnvironment.CancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    _currentMarketPopup = await _machineEnvironment.SlotUiControlFactory
                        .CreateAndInitializeAsync<Slot199MarketPopup>(_machineEnvironment.CancellationTokenSource.Token);

                    _currentMarketPopup.Init(_marketDataProviderComponent.CurrentModel, _marketFeaturesConfig,
                        _particleAnimationProvider);

                    // The buy handler is attached only while the popup is shown. It is detached
                    // once ShowAsyncV3 completes, which is when the popup has closed.
                    _currentMarketPopup.ItemBuyButtonClicked += OnItemBuyButtonClicked;

                    _machineEnvironment.EventAggregator.SendMessage<MarketPopupOpenedEvent>();

                    await _popupController.ShowAsyncV3(_currentMarketPopup);

                    _currentMarketPopup.ItemBuyButtonClicked -= OnItemBuyButtonClicked;

                    _currentMarketPopup = null;

                    // Buy clicks from the closed popup use the old lock instance, which is
                    // disposed here. Later popups get a lock of their own.
                    _buyButtonLockWithCancellation.Dispose();
                    _buyButtonLockWithCancellation = new LockWithCancellation();

                    _machineEnvironment.EventAggregator.SendMessage<MarketPopupClosedEvent>();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Handle(OpenMarketEvent message)
        {
            Show();
        }

        public void Handle(MarketModelUpdatedEvent message)
        {
            // When no popup is open the field is null and the currency update is ignored.
            _currentMarketPopup?.SetCurrencyValue(message.MarketModel.CurrencyValue);
        }

        /// <summary>
        /// A click is ignored when the card id is unknown, when currency is zero, or when currency
        /// is below the price. For example, with currency 50 and price 80 it returns before any
        /// request is made.
        /// </summary>
        private async void OnItemBuyButtonClicked(int cardId)
        {
            var currentMarketModel = _marketDataProviderComponent.CurrentModel;
            var currentCard = currentMarketModel.CardModels.FirstOrDefault(c => c.Id == cardId);
            var currencyValue = currentMarketModel.CurrencyValue;

            if (currentCard == null || currencyValue == 0 || currencyValue < currentCard.Price)
            {
                return;
            }

            try
            {
                using (var cancellationToken = await _buyButtonLockWithCancellation
                    .ExecuteWithCancellationAsync())
                {
                    // The popup may have closed while this click waited for the lock, so every use
                    // of the popup is null-checked.
                    if (_currentMarketPopup != null)
                    {
                        await _currentMarketPopup.StartBuyAnimationAsync(cardId);
                    }
                    
                    var response = await _marketRequestDataProviderComponent.CollectItemAsync<FarmCollectResponse>(cardId,
                        _machineEnvironment.CancellationTokenSource.Token);

                    var isModelUpdated = _marketDataProviderComponent.TryUpdateModel(response);

                    // The feature animation runs only when TryUpdateModel reports a change. The
                    // feature is looked up by the card's FeatureType in the model object captured
                    // at click time.
                    if (isModelUpdated)
                    {
                        var currentFeature = currentMarketModel.FeatureModels.FirstOrDefault(
                            f => f.Type == currentCard.FeatureType);

                        if (currentFeature == null)
                        {
                            return;
                        }

                        if (_currentMarketPopup != null)
                        {
                            await _currentMarketPopup.UpdateFeatureWithAnimationAsync(currentFeature);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Dispose()
        {
            _buyButtonLockWithCancellation.Dispose();
            _showLock.Dispose();
            // Unregistering stops further OpenMarketEvent and MarketModelUpdatedEvent deliveries
            // from reaching this controller.
            _machineEnvironment.EventAggregator.RemoveListener(this);
        }
    }
}
