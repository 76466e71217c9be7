/*
 * Binds inbox entities to scroll-list item controls and relays the controls' button events
 * outward. A list asks CreateItemContext for an item. The entity's runtime type picks a control
 * factory from the mapping. CreateScrollItem wires that control's events to this binding's relay
 * handlers, and SetData gives the control a handling strategy built from the entity. Each created
 * control is cached per entity, so later requests for the same entity return the same control, and
 * Dispose disposes all cached controls; listeners subscribe to the public events and receive the
 * strategy of the item whose button fired rather than the control.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Slots.Common.Entities.Inbox;
using ZALVETIA.Common.UI.Model.Inbox;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Cashback;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.LanriroBonus;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Coins;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.ExternalBonusGame;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Promocodes;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox
{
    /// <summary>
    /// Implements the list's data-view binding contract, but only CreateItemContext and SetData do
    /// real work; caching, sizing and the lifecycle hooks are fixed or empty.
    /// </summary>
    public class InboxBinding : IDataViewBinding, IDisposable
    {
        /// <summary>
        /// Each public event is raised by a private relay method or lambda with the strategy of the
        /// control that fired it; with no subscribers the null-conditional call skips the raise.
        /// </summary>
        public event Action<IInboxItemHandlingStrategy> ApplyClicked;
        public event Action<IInboxItemHandlingStrategy> AcceptClicked;
        public event Action<IInboxItemHandlingStrategy> IgnoreClicked;
        public event Action<IInboxItemHandlingStrategy> SendCoinsClicked;
        public event Action<IInboxItemHandlingStrategy> CollectClicked;
        public event Action<IInboxItemHandlingStrategy> CollectAllClicked;
        /// <summary>
        /// The bool is passed through unchanged from CollectAllUiControl's own
        /// DropDownBoxStateChanged event.
        /// </summary>
        public event Action<IInboxItemHandlingStrategy, bool> DropDownBoxStateChanged;
        public event Action<IInboxItemHandlingStrategy> UserProfileDetailsButtonClicked;
        public event Action<IInboxItemHandlingStrategy> CollectAndGiftBackBtnClicked;
        public event Action<IInboxItemHandlingStrategy> CollectAllAndGiftBackBtnClicked;
        public event Action<IInboxItemHandlingStrategy> OnBuyPersonalOfferButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnOpenPackageButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnAcceptAllButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnCollectCashbackBonusButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnCashbackPromoGoToPaymentPageButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnCashbackPromoCountdownCompleted;
        public event Action<IInboxItemHandlingStrategy> OnConvertTicketsButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnCollectTicketsButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnExtraPicksClaimButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnPlayVideoAdsButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnActivateBombStrikeBonusButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnOpenCraftingBoxButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnTreatPointsCollectClicked;
        public event Action<IInboxItemHandlingStrategy> OnExternalBonusGameButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnPetAccessoryButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnScratchCardButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnChallenges2BarPointsButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnSnapsBannerClaimButtonClicked;
        public event Action<IInboxItemHandlingStrategy> OnSnapsBannerRevealButtonClicked;


        /// <summary>
        /// Turns an inbox entity into the strategy that a control reads its view data from and
        /// hands back on each click.
        /// </summary>
        private readonly IListItemHandlingStrategiesFactory _listItemHandlingStrategiesFactory;
        /// <summary>
        /// Supplies, per entity runtime type, a function that builds a new control.
        /// </summary>
        private readonly IInboxUiControlsMapping _inboxUiControlsMapping;
        /// <summary>
        /// Per-entity control cache; entries are only added, in CreateItemContext, and every cached
        /// control is disposed by Dispose.
        /// </summary>
        private readonly Dictionary<IInboxEntity, IInboxUiControl> _dataToUiDictionary;

        public InboxBinding(IListItemHandlingStrategiesFactory listItemHandlingStrategiesFactory,
            IInboxUiControlsMapping inboxUiControlsMapping)
        {
            _listItemHandlingStrategiesFactory = listItemHandlingStrategiesFactory;
            _inboxUiControlsMapping = inboxUiControlsMapping;
            _dataToUiDictionary = new Dictionary<IInboxEntity, IInboxUiControl>();
        }

        /// <summary>
        /// Attaches a strategy to a control once. Non-inbox controls are ignored, and a control
        /// that already has a strategy keeps it, so calling SetData again with other data does not
        /// rebind it.
        /// </summary>
        protected void SetDataInternal(IScrollItem so, Index index, object data, int role)
        {
            var inboxItem = so as IInboxUiControl;
            if (inboxItem == null)
                return;

            if (inboxItem.Strategy != null)
                return;

            // Direct cast: data that is not an IInboxEntity throws InvalidCastException here
            // instead of being skipped.
            var dataAsInboxEntity = (IInboxEntity) data;
            var handlingStrategy = _listItemHandlingStrategiesFactory.CreateInboxItemHandlingStrategy(dataAsInboxEntity);
            handlingStrategy.SetupViewData(inboxItem);
            // Assigned only after SetupViewData returns, so if setup throws, Strategy stays null
            // and the next SetData on this control tries again.
            inboxItem.Strategy = handlingStrategy;
        }

        /// <summary>
        /// Returns the control for an entity and creates and caches it on the first request.
        /// Non-entity data, and types whose factory returns null, give a context with a null item;
        /// the null case is not cached, so it is tried again on the next request.
        /// </summary>
        public ScrollItemContext CreateItemContext(Index index, object data)
        {
            var inboxEntity = data as IInboxEntity;
            if (inboxEntity == null)
                return new ScrollItemContext(index, null);
            
            // Repeated requests for an equal entity return the cached control, so its events stay
            // subscribed only once.
            if (_dataToUiDictionary.ContainsKey(inboxEntity))
                return new ScrollItemContext(index, _dataToUiDictionary[inboxEntity]);

            // The runtime type, not the declared one, is the mapping key, so the mapping needs an
            // entry for each concrete entity class.
            var type = data.GetType();
            var instance = CreateScrollItem(type);

            if (instance == null)
                return new ScrollItemContext(index, null);
					
            // The control gets its strategy before it enters the cache, so every cached control
            // already has one.
            SetData(index, instance, data);
            _dataToUiDictionary.Add(inboxEntity, instance);
            return new ScrollItemContext(index, _dataToUiDictionary[inboxEntity]);
        }

        /// <summary>
        /// Returns false only for a null control or null data; otherwise it returns true, even when
        /// SetDataInternal skipped the control.
        /// </summary>
        public bool SetData(Index index, IScrollItem so, object data, int role = 0)
        {
            if (so == null || data == null)
                return false;

            SetDataInternal(so, index, data, role);
            return true;
        }

        /// <summary>
        /// Nothing is kept here; the dictionary filled by CreateItemContext is the only cache.
        /// </summary>
        public void CacheItemContext(ScrollItemContext so){}

        /// <summary>
        /// Every row gets the same hint, width 0 and height 40, whatever the index or data type.
        /// </summary>
        public Size SizeHint(Index index, Type dataType)
        {
            return new Size(0, 40);
        }

        public void Initialize(){}

        public void Deinitialize(){}

        public event Action<IScrollItem, Size> ItemSizeChanged;


        /// <summary>
        /// Builds a control with the factory for the given type and subscribes this binding to its
        /// events. The pattern switch takes the first matching case, so each control gets one
        /// case's wiring, and a type that matches no case comes back with no events connected.
        /// </summary>
        private IInboxUiControl CreateScrollItem(Type type)
        {
            var newInstance = _inboxUiControlsMapping.DataTypeToUi[type].Invoke();

            switch (newInstance)
            {
                // All three promocode controls feed the same ApplyClicked event.
                case PromocodeUiControl promocodeUiControl:
                    promocodeUiControl.ApplyClicked += OnItemOnApplyClicked;
                    break;
                case VaultPromocodeUiControl vaultPromocodeUiControl:
                    vaultPromocodeUiControl.ApplyClicked += OnItemOnApplyClicked;
                    break;
                case PromocodeWithBgUiControl promocodeWithBgUiControl:
                    promocodeWithBgUiControl.ApplyClicked += OnItemOnApplyClicked;
                    break;
                // The invite control relays four buttons. Its profile button shares
                // UserProfileDetailsButtonClicked with the coins coupon, so listeners need the
                // strategy to tell them apart.
                case PendingInviteUiControl pendingInviteUiControl:
                    pendingInviteUiControl.AcceptClicked += OnItemOnAcceptClicked;
                    pendingInviteUiControl.IgnoreClicked += OnItemOnIgnoreClicked;
                    pendingInviteUiControl.SendCoinsClicked += OnItemOnSendCoinsClicked;
                    pendingInviteUiControl.UserProfileDetailsButtonClicked += OnItemOnUserProfileDetailsButtonClicked;
                    break;
                // Both Lanriro bonus controls, the coins coupon and the gift coupon all share
                // CollectClicked, so listeners cannot tell them apart by event alone.
                case LanriroBonusUiControl lanriroBonusUiControl:
                    lanriroBonusUiControl.CollectClicked += OnItemOnCollectClicked;
                    break;
                case LanriroBonusWithMessageUiControl lanriroBonusWithMessageUiControlUiControl:
                    lanriroBonusWithMessageUiControlUiControl.CollectClicked += OnItemOnCollectClicked;
                    break;
                // The collect-all control relays three events, including the drop-down state with
                // its bool.
                case CollectAllUiControl collectAllUiControl:
                    collectAllUiControl.CollectAllClicked += OnItemOnCollectAllClicked;
                    collectAllUiControl.DropDownBoxStateChanged += OnItemOnDropDownBoxStateChanged;
                    collectAllUiControl.CollectAllAndGiftBackBtnClicked += OnItemOnCollectAllAndGiftBackBtnClicked;
                    break;
                case CoinsCouponUiControl coinsCouponUiControl:
                    coinsCouponUiControl.CollectAndGiftBackBtnClicked += OnItemOnCollectAndGiftBackBtnClicked;
                    coinsCouponUiControl.CollectClicked += OnItemOnCollectClicked;
                    coinsCouponUiControl.UserProfileDetailsButtonClicked += OnItemOnUserProfileDetailsButtonClicked;
                    break;
                case GiftCouponUiControl giftCouponUiControl:
                    giftCouponUiControl.CollectClicked += OnItemOnCollectClicked;
                    break;
                case LanriroBonusSpecialOfferUiControl lanriroBonusSpecialOfferUiControl:
                    lanriroBonusSpecialOfferUiControl.OnBuyPersonalOfferButtonClicked +=
                        OnItemOnOnBuyPersonalOfferButtonClicked;
                    break;
                case CollectiblesPackageUiControl collectiblesPackageUiControl:
                    collectiblesPackageUiControl.OnOpenPackageButtonClicked += OnItemOnOnOpenPackageButtonClicked;
                    break;
                case CashbackBonusUiControl cashbackBonusUiControl:
                    cashbackBonusUiControl.OnCollectCashbackBonusButtonClicked +=
                        OnItemOnCollectCashbackBonusButtonClicked;
                    break;
                case CashbackPromoUiControl cashbackPromoUiControl:
                    cashbackPromoUiControl.OnGoToPaymentPageButtonClicked +=
                        OnItemOnCashbackPromoGoToPaymentPageButtonClicked;
                    cashbackPromoUiControl.OnCountdownCompleted += OnItemOnCashbackPromoCountdownCompleted;
                    break;
                case ConvertTicketsUiControl convertTicketsUiControl:
                    convertTicketsUiControl.OnTicketsConvertButtonClicked += OnItemOnConvertTicketsButtonClicked;
                    break;
                case AcceptAllUiControl acceptAllUiControl:
                    acceptAllUiControl.OnAcceptAllButtonClicked += OnItemOnOnAcceptAllButtonClicked;
                    break;
                // The extra picks, new extra picks and quest swap controls all raise
                // OnExtraPicksClaimButtonClicked, so the strategy is the only way to tell which
                // one fired.
                case ExtraPicksUiControl extraPicksUiControl:
                    extraPicksUiControl.OnClaimClicked += OnItemOnExtraPicksClaimButtonClicked;
                    break;
                case NewExtraPicksUiControl newExtraPicksUiControl:
                    newExtraPicksUiControl.OnClaimClicked += OnItemOnExtraPicksClaimButtonClicked;
                    break;
                case QuestSwapUiControl questSwapUiControl:
                    questSwapUiControl.OnClaimClicked += OnItemOnExtraPicksClaimButtonClicked;
                    break;
                case AdvertisingUiControl adsUiControl:
                    adsUiControl.OnPlayVideoButtonClicked += OnItemPlayVideoAdsButtonClicked;
                    break;
                // From here on the relays are lambdas. Unlike the named handlers, they cannot be
                // unsubscribed later because no reference to them is kept.
                case BombStrikeUiControl bombStrikeUiControl:
                    bombStrikeUiControl.OnActivateClicked += strategy =>
                    {
                        OnActivateBombStrikeBonusButtonClicked?.Invoke(strategy);
                    };
                    break;
                case CraftingBoxUiControl craftingBoxUiControl:
                    craftingBoxUiControl.OnOpenBoxButtonClicked += OnItemOpenCraftingBoxButtonClicked;
                    break;
                case TreatPointsUiControl treatPointsUiControl:
                    treatPointsUiControl.OnCollectButtonClicked += strategy =>
                    {
                        OnTreatPointsCollectClicked?.Invoke(strategy);
                    };
                    break;
                case ExternalBonusGameInboxUiControl externalBonusGameInboxUiControl:
                    externalBonusGameInboxUiControl.Clicked += strategy =>
                    {
                        OnExternalBonusGameButtonClicked?.Invoke(strategy);
                    };
                    break;
                case PetAccessoryUiControl petAccessoryUiControl:
                    petAccessoryUiControl.OnClaimButtonClicked += strategy =>
                    {
                        OnPetAccessoryButtonClicked?.Invoke(strategy);
                    };
                    break;
                case ScratchCardInboxUiControl scratchCardInboxUiControl:
                    scratchCardInboxUiControl.OnClaimButtonClicked += strategy =>
                    {
                        OnScratchCardButtonClicked?.Invoke(strategy);
                    };
                    break;
                case Challenges2BarPointsUiControl challenges2BarPointsUiControl:
                    challenges2BarPointsUiControl.OnCollectButtonClicked += strategy =>
                    {
                        OnChallenges2BarPointsButtonClicked?.Invoke(strategy);
                    };
                    break;
                // The snaps banner wires two lambdas, claim and reveal, each to its own public
                // event.
                case SnapsBannerUiControl snapsBannerUiControl:
                    snapsBannerUiControl.OnClaimButtonClicked += strategy =>
                    {
                        OnSnapsBannerClaimButtonClicked?.Invoke(strategy);
                    };
                    snapsBannerUiControl.OnRevealButtonClicked += strategy =>
                    {
                        OnSnapsBannerRevealButtonClicked?.Invoke(strategy);
                    };
                    break;
            }

            // Null from the factory is returned as is; CreateItemContext then leaves it out of the
            // cache.
            return newInstance;
        }

        /// <summary>
        /// The named handlers below each forward their argument unchanged to one public event.
        /// Because they are methods, one handler can serve several controls, as
        /// OnItemOnCollectClicked does for four.
        /// </summary>
        private void OnItemOnCollectCashbackBonusButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnCollectCashbackBonusButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnCashbackPromoGoToPaymentPageButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnCashbackPromoGoToPaymentPageButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnCashbackPromoCountdownCompleted(IInboxItemHandlingStrategy strategy)
        {
            OnCashbackPromoCountdownCompleted?.Invoke(strategy);
        }

        private void OnItemOnExtraPicksClaimButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnExtraPicksClaimButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnConvertTicketsButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnConvertTicketsButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnOnAcceptAllButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnAcceptAllButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnOnOpenPackageButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnOpenPackageButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnOnBuyPersonalOfferButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnBuyPersonalOfferButtonClicked?.Invoke(strategy);
        }

        private void OnItemOnCollectAllAndGiftBackBtnClicked(IInboxItemHandlingStrategy strategy)
        {
            CollectAllAndGiftBackBtnClicked?.Invoke(strategy);
        }

        private void OnItemOnCollectAndGiftBackBtnClicked(IInboxItemHandlingStrategy strategy)
        {
            CollectAndGiftBackBtnClicked?.Invoke(strategy);
        }

        private void OnItemOnUserProfileDetailsButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            UserProfileDetailsButtonClicked?.Invoke(strategy);
        }

        /// <summary>
        /// This is the only relay with two arguments; the bool state passes straight through.
        /// </summary>
        private void OnItemOnDropDownBoxStateChanged(IInboxItemHandlingStrategy strategy, bool state)
        {
            DropDownBoxStateChanged?.Invoke(strategy, state);
        }

        private void OnItemOnCollectAllClicked(IInboxItemHandlingStrategy strategy)
        {
            CollectAllClicked?.Invoke(strategy);
        }

        private void OnItemOnCollectClicked(IInboxItemHandlingStrategy strategy)
        {
            CollectClicked?.Invoke(strategy);
        }

        private void OnItemOnSendCoinsClicked(IInboxItemHandlingStrategy strategy)
        {
            SendCoinsClicked?.Invoke(strategy);
        }

        private void OnItemOnIgnoreClicked(IInboxItemHandlingStrategy strategy)
        {
            IgnoreClicked?.Invoke(strategy);
        }

        private void OnItemOnAcceptClicked(IInboxItemHandlingStrategy strategy)
        {
            AcceptClicked?.Invoke(strategy);
        }

        private void OnItemOnApplyClicked(IInboxItemHandlingStrategy strategy)
        {
            ApplyClicked?.Invoke(strategy);
        }

        private void OnItemOnCollectTicketsButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnCollectTicketsButtonClicked?.Invoke(strategy);
        }

        private void OnItemPlayVideoAdsButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnPlayVideoAdsButtonClicked?.Invoke(strategy);
        }

        private void OnItemOpenCraftingBoxButtonClicked(IInboxItemHandlingStrategy strategy)
        {
            OnOpenCraftingBoxButtonClicked?.Invoke(strategy);
        }

        /// <summary>
        /// Disposes every cached control by casting it to IDisposable, so each control the mapping
        /// builds must implement it, or the cast throws InvalidCastException.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in _dataToUiDictionary.Values)
            {
                ((IDisposable) item).Dispose();
            }
        }
    }
}
