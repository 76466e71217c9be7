/*
 * Shows the max-watermark popup when the game returns to Idle with the collected watermark total
 * at or above the configured feature limit. Subscribe hooks the Idle state's Entering event and
 * Unsubscribe removes it. The handler brackets the popup with PopupIsOpened and PopupIsClosed
 * messages on the event aggregator.
 */
using System.Linq;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot270.Configs;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    public class Slot270MaxWatermarkComponent : SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot270MaxWatermarkPopupController _maxWatermarkPopupController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IWatermarkIconsConfig _watermarkIconsConfig;
        private readonly IEventAggregator _eventAggregator;

        public Slot270MaxWatermarkComponent(IGameStateMachine<SpinResponse> stateMachine, Slot270MaxWatermarkPopupController maxWatermarkPopupController, IResponseProvider<SpinResponse> responseProvider, IWatermarkIconsConfig watermarkIconsConfig, IEventAggregator eventAggregator)
        {
            _stateMachine = stateMachine;
            _maxWatermarkPopupController = maxWatermarkPopupController;
            _responseProvider = responseProvider;
            _watermarkIconsConfig = watermarkIconsConfig;
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stateMachine.GetResponseState("Idle").Entering += OnIdleEntering;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetResponseState("Idle").Entering -= OnIdleEntering;

            base.Unsubscribe();
        }

        /// <summary>
        /// This handler is async void, so the Entering event returns at the first await and does
        /// not wait for the popup.
        /// </summary>
        private async void OnIdleEntering()
        {
            // Without a previous response, the check is skipped entirely, even if the current
            // total is over the limit.
            if (_responseProvider.Previous == null)
            {
                return;
            }

            // Only the first collected amount is compared. An empty collection gives 0, which is
            // below any positive limit.
            var savedWatermarksAmount = _responseProvider.Current.GetCollectedWatermarksAmount().FirstOrDefault();
            var totalWatermarksLimitPerFeature = _watermarkIconsConfig.TotalWatermarkFeatureLimit;

            // With the default limit of 100000, a total of 99999 returns here, while 100000 shows
            // the popup.
            if (savedWatermarksAmount < totalWatermarksLimitPerFeature)
            {
                return;
            }

            _eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

            // The returned task is awaited, so PopupIsClosed is sent after the popup closes.
            await _maxWatermarkPopupController.ShowPopupAsync("show");

            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }
    }
}
