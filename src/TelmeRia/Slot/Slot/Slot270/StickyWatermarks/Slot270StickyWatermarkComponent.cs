/*
 * Keeps the sticky-watermark display in step with the spin response and the denomination feature
 * state. At slot start it pushes the collected amount and the feature state to the controller. On
 * each reel stop while the feature is active, it passes the dynamic icons on that reel to the
 * controller for loading. When a bet change flips the feature state, it shows a tooltip animation
 * and updates the controller. Until OnSlotStarted runs, _isFeatureActive is false, so reel stops
 * are ignored.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot270.Book;
using TelmeRia.Slot.Slot.Slot270.Popups;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    public class Slot270StickyWatermarkComponent : EnvironmentComponent, IListener<BetChanged>
    {
        private readonly IStickyWatermarkController _stickyWatermarkController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IReelEngine _reelEngine;
        private readonly IDenominationFeatureStateProvider _featureStateProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot270TooltipPopupController _tooltipPopupController;
        private readonly Slot270BookDataProvider _bookDataProvider;

        /// <summary>
        /// Last feature state pushed to the controller; Handle compares against it so the popup and
        /// state event fire only on an actual change.
        /// </summary>
        private bool _isFeatureActive;

        public Slot270StickyWatermarkComponent(IStickyWatermarkController stickyWatermarkController, IResponseProvider<SpinResponse> responseProvider, IReelEngine reelEngine, IDenominationFeatureStateProvider featureStateProvider, 
            IEventAggregator eventAggregator, Slot270TooltipPopupController tooltipPopupController, Slot270BookDataProvider bookDataProvider)
        {
            _stickyWatermarkController = stickyWatermarkController;
            _responseProvider = responseProvider;
            _reelEngine = reelEngine;
            _featureStateProvider = featureStateProvider;
            _eventAggregator = eventAggregator;
            _tooltipPopupController = tooltipPopupController;
            _bookDataProvider = bookDataProvider;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            _reelEngine.ReelStoped += OnReelStopped;
            _eventAggregator.AddListener(this);
        }
        
        public override void Unsubscribe()
        {
            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
            }

            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public override void OnSlotStarted()
        {
            // Only the first collected amount is used; an empty sequence gives 0.
            var currentValue = _responseProvider.Current.GetCollectedWatermarksAmount().FirstOrDefault();
            _isFeatureActive = _featureStateProvider.IsDenominationFeatureActive();
            _stickyWatermarkController.SetCurrentProgress(currentValue);
            _stickyWatermarkController.SetFeatureState(_isFeatureActive);
        }

        private void OnReelStopped(int reelIndex)
        {
            if (!_isFeatureActive)
            {
                return;
            }
            
            // Dynamic icons carry flat positions; only those whose reel matches the stopped reel
            // are loaded, so each reel's icons appear as that reel lands.
            var iconsToStick = _responseProvider.Current.GetDynamicIcons().Where(i => reelIndex == GetReelFromPosition(i.position)).ToList();
            if (iconsToStick.Count == 0)
            {
                return;
            }

            // The returned task is not awaited, so the handler returns while loading continues.
            _stickyWatermarkController.LoadWatermarkObjectsAsync(iconsToStick);
        }

        /// <summary>
        /// The reel is the remainder by the reel count: with 5 reels, position 7 falls on reel 2
        /// and position 10 on reel 0.
        /// </summary>
        private int GetReelFromPosition(int position)
        {
            return position % _reelEngine.ReelConfig.ReelCount;
        }

        public void Handle(BetChanged message)
        {
            var isFeatureActive = _featureStateProvider.IsDenominationFeatureActive();
            if (isFeatureActive == _isFeatureActive)
            {
                return;
            }

            var animationName = isFeatureActive ? "active" : "inactive";
            _tooltipPopupController.ShowPopupAsync("anim", animationName);
            _stickyWatermarkController.SetFeatureState(isFeatureActive);
            _isFeatureActive = isFeatureActive;
        }
    }
}
