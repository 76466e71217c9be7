/*
 * Opens the paytable when a PaytablePressed event arrives, choosing between the dynamic-assets
 * controller and the plain one. The dynamic-assets variant is used only when the paytable feature
 * flag is on, preloading for the current slot is known and finished, and the slot supports the
 * particles asset type. Either controller is queued through the popup manager as a SlotStanding
 * blocking action, bound to the current stage's cancellation token.
 */
using Monosyne;
using Monosyne.Ext;
using Slots.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Shared.Slot;
using Slots.Common.StagesBase;
using Slots.Common.BlockingAction;
using Slots.Common.FeatureChecker;
using Slots.Common.Slot.DynamicAssets;

namespace TelmeRia.Shared.Popups.Paytable
{
    public class PaytablePopupComponent : SlotComponent, IListener<PaytablePressed>
    {
        private readonly IStageHolder _stageHolder;
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IFeaturesChecker _featuresChecker;
        private readonly ICurrentSlotIdStorage _currentSlotIdStorage;
        private readonly ISlotSupportedDynamicAssetTypesProvider _supportedDynamicAssetTypesProvider;
        private readonly ISlotDynamicAssetsPreloadingStatusProvider _slotDynamicAssetsPreloadingStatusProvider;

        public PaytablePopupComponent(IStageHolder stageHolder, IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator, IFeaturesChecker featuresChecker, ICurrentSlotIdStorage currentSlotIdStorage, ISlotSupportedDynamicAssetTypesProvider supportedDynamicAssetTypesProvider, ISlotDynamicAssetsPreloadingStatusProvider slotDynamicAssetsPreloadingStatusProvider)
        {
            _stageHolder = stageHolder;
            _popupManager = popupManager;
            _eventAggregator = eventAggregator;
            _featuresChecker = featuresChecker;
            _currentSlotIdStorage = currentSlotIdStorage;
            _supportedDynamicAssetTypesProvider = supportedDynamicAssetTypesProvider;
            _slotDynamicAssetsPreloadingStatusProvider = slotDynamicAssetsPreloadingStatusProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Removed before base cleanup, the reverse of the order in Subscribe.
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }
        
        /// <summary>
        /// The handler is async void, so the event aggregator does not wait for the popup; control
        /// returns to it at the first await that does not finish synchronously.
        /// </summary>
        public async void Handle(PaytablePressed message)
        {
            var slotId = _currentSlotIdStorage.CurrentSlotId;
            // Contains guards IsPreloadingCompleted, so a slot the provider does not track counts
            // as not preloaded.
            var preloadingCompleted = _slotDynamicAssetsPreloadingStatusProvider.Contains(slotId) && _slotDynamicAssetsPreloadingStatusProvider.IsPreloadingCompleted(slotId);
            var isParticlesEnabled = _featuresChecker.IsEnabled(FeatureType.SKSPaytablesDpa) && preloadingCompleted;
            // The asynchronous support query runs only when the earlier checks have already
            // passed.
            isParticlesEnabled = isParticlesEnabled && await _supportedDynamicAssetTypesProvider.IsAssetTypeSupportedAsync(slotId, SlotDynamicAssetType.Particles.String());
            
            await (isParticlesEnabled ? _popupManager.OpenPopupAsync<PaytableWithDynamicAssetsPopupController, Unit, Unit>(Unit.Nothing, _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.SlotStanding) :
                _popupManager.OpenPopupAsync<PaytablePopupController, Unit, Unit>(Unit.Nothing, _stageHolder.CurrentStage.StageCancellationToken, BlockingActionCommandType.SlotStanding));
        }
    }
}
