/*
 * Keeps one MarketModel current from server responses: the gem count as CurrencyValue, feature
 * balances by type, and card prices from the current book page. The spin-response overload updates
 * all three parts, and the collect-response overload updates gems and features only. Each part
 * reports whether it changed anything. If any part did, a MarketModelUpdatedEvent carrying the
 * same model instance is sent and true is returned. The model is updated on the first InitGame
 * entry from CurrentResponse and on every Stop entry from the current response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot199.Models;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    class Slot199MarketDataProviderComponent : SlotComponent,
        IMarketDataProviderComponent
    {
        /// <summary>
        /// The instance is never replaced, so every event carries a reference to this same object.
        /// </summary>
        public MarketModel CurrentModel { get; } = new MarketModel();

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnGameStarted;
            GameStateMachine.Stop.ParamedEntered += OnStopEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Entered -= OnGameStarted;
                GameStateMachine.Stop.ParamedEntered -= OnStopEntered;
            }

            base.Unsubscribe();
        }

        public bool TryUpdateModel(SpinResponse spinResponse)
        {
            if (spinResponse == null)
                return false;

            int gemsCount = spinResponse.GetAdditionalItemsFeature();
            BookPage bookPage = spinResponse.GetBookFeatureCurrentPage();
            IList<Currency> currencies = spinResponse.GetCurrencyBalanceFeature();

            // Each update is stored in its own variable before the results are combined, so all
            // three parts are applied even when an earlier one reports a change.
            bool isCardsInfoChanged = TryUpdateCardsInfo(bookPage?.farmMarketCardMessages);
            bool isItemsChanged = TryUpdateCurrencyValue(gemsCount);
            bool isFeaturesChanged = TryUpdateFeatures(currencies);

            var modelUpdateStates = new List<bool>
            {
                isCardsInfoChanged,
                isItemsChanged,
                isFeaturesChanged,
            };

            return CheckIfModelChanged(modelUpdateStates);
        }
        
        public bool TryUpdateModel(FarmCollectResponse collectResponse)
        {
            if (collectResponse == null)
                return false;
            
            int gemsCount = collectResponse.gemsCount;
            
            bool isItemsChanged = TryUpdateCurrencyValue(gemsCount);
            bool isFeaturesChanged = TryUpdateFeatures(collectResponse.CurrencyBalance);

            var modelUpdateStates = new List<bool>
            {
                isItemsChanged,
                isFeaturesChanged,
            };

            return CheckIfModelChanged(modelUpdateStates);
        }

        bool CheckIfModelChanged(IList<bool> states)
        {
            // Exactly one event is sent per call, and only if at least one part changed; a null
            // list counts as no change.
            if (states == null || states.All(state => state == false))
                return false;
            
            MachineEnvironment.EventAggregator.SendMessage(new MarketModelUpdatedEvent(CurrentModel));
            return true;
        }

        bool TryUpdateFeatures(IList<Currency> features)
        {
            if (features == null)
                return false;
            
            bool isChanged = false;
            foreach (var feature in features)
            {
                // Features are matched by type, and new types are appended. A type missing from
                // the response keeps its old entry and count.
                var existingFeature = CurrentModel.FeatureModels.FirstOrDefault(f => f.Type == feature.type);
                if (existingFeature == null)
                {
                    var currencyModel = new FeatureModel
                    {
                        Type = feature.type,
                        Count = feature.balance,
                    };
                    CurrentModel.FeatureModels.Add(currencyModel);
                    isChanged = true;
                    continue;
                }

                int existingFeatureAmount = existingFeature.Count;
                int actualFeatureAmount = feature.balance;
                // For example, an existing count of 3 and a balance of 5 set Count to 5 and mark
                // the model changed.
                if (existingFeatureAmount != actualFeatureAmount)
                {
                    existingFeature.Count = actualFeatureAmount;
                    isChanged = true;
                }
            }
            
            return isChanged;
        }

        bool TryUpdateCurrencyValue(int currencyValue)
        {
            int actualCurrencyValue = currencyValue;
            bool isChanged = false;

            // The value is overwritten only when it differs, so a repeated gem count sends no
            // event.
            if (CurrentModel.CurrencyValue != actualCurrencyValue)
            {
                CurrentModel.CurrencyValue = actualCurrencyValue;
                isChanged = true;
            }

            return isChanged;
        }

        bool TryUpdateCardsInfo(IList<FarmCardMessage> cardsMessages)
        {
            // A null book page or message list leaves the cards untouched.
            if (cardsMessages == null)
                return false;

            bool isChanged = false;
            foreach (var cardMessage in cardsMessages)
            {
                // Cards are matched by Id. A new id creates a card with its price and prize type;
                // for a known card only the price is updated.
                var existingCardModel = CurrentModel.CardModels.FirstOrDefault(c => c.Id == cardMessage.CardId);
                if (existingCardModel == null)
                {
                    var cardModel = new CardModel(cardMessage.CardPrice, cardMessage.PrizeType, cardMessage.CardId);
                    CurrentModel.CardModels.Add(cardModel);
                    isChanged = true;
                    continue;
                }

                int existingCardPrice = existingCardModel.Price;
                int actualCardPrice = cardMessage.CardPrice;
                if (existingCardPrice != actualCardPrice)
                {
                    existingCardModel.Price = actualCardPrice;
                    isChanged = true;
                }
            }

            return isChanged;
        }

        void OnStopEntered(SpinResponse current, SpinResponse previousResponse)
        {
            // The result is not needed here because any change has already been sent as an event.
            TryUpdateModel(current);
        }

        void OnGameStarted()
        {
            // The handler removes itself, so the initial model load happens once.
            GameStateMachine.InitGame.Entered -= OnGameStarted;
            TryUpdateModel(CurrentResponse);
        }

    }
}
