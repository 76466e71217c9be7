/*
 * Builds the sequence played when respins end on the Stop to EndOfRespins transition. It reads the
 * active and next game zones from the current response and may play the black pearl win and zone
 * unlock animations. It then plays the jackpot win, counter completion and end popup, hides the
 * zones, sets random base reels, and switches back to free spins or regular play. Last, it updates
 * the user balance and announces the free-spin win. Every piece is built up front except the
 * jackpot animation, which is passed as a factory.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.StagesBase;
using System.Diagnostics.CodeAnalysis;
using static TelmeRia.Slot.SlotCommon.Slot252.Slot252Events;

using TelmeRia.Core.Actions;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    [ExcludeFromCodeCoverage]
    internal class Slot252EndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly Slot252Config _config;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _reSpins;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252RespinAnimationController _respinAnimationController;
        private readonly ISlot252StickyController _stickyController;
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IStageHolder _stageHolder;

        private bool IsFreeSpinsActive => _responseProvider.Current.FreeSpins.Count > 0;

        private bool IsGiantRespins => _responseProvider.Current.GameStage == _config.Respins.GiantRespinsGameStage;

        public Slot252EndReSpinsTransitionController(
            Slot252Config config,
            IEventAggregator eventAggregator,
            ISlotSwitcherController switcher,
            IReSpinsPopupController reSpins,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot252RespinAnimationController respinAnimationController,
            ISlot252StickyController stickyController,
            ISlot252UserDataProvider userDataProvider,
            IStageHolder stageHolder)
        {
            _config = config;
            _eventAggregator = eventAggregator;
            _switcher = switcher;
            _reSpins = reSpins;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _respinAnimationController = respinAnimationController;
            _stickyController = stickyController;
            _userDataProvider = userDataProvider;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Both zone lookups start from the configured first unlocked zone id. The two zone
            // animations below play only when the next zone is greater than the active one;
            // otherwise both become empty actions, so the series keeps its shape. For example,
            // active 1 and next 2 play the black pearl win for zone 1 and then the unlock for zone
            // 2, while active 2 and next 2 play neither.
            var activeZone = _responseProvider.Current.GetActiveGameZone(_config.Respins.RespinFirstUnLockedZoneId);
            var nextZone = _responseProvider.Current.GetNextGameZoneFeature(_config.Respins.RespinFirstUnLockedZoneId);

            var blackPearlsWinAnimation = nextZone > activeZone
                                              ? _stickyController.GetBlackPearlsWinAnimation(activeZone)
                                              : new EmptyIntervalAction();

            var zoneUnlockAnimation = nextZone > activeZone
                                          ? _respinAnimationController.GetZoneUnlockAnimation(nextZone)
                                          : new EmptyIntervalAction();

            // If the current response still has free spins, the slot goes back to free spins;
            // otherwise it returns to regular reels.
            var switchSlotAction = IsFreeSpinsActive
                                       ? new FuncIntervalAction(_switcher.SwitchToFreeSpins)
                                       : new FuncIntervalAction(_switcher.SwitchToRegular);

            // Only a factory is passed here, so the jackpot animation is not built with the other
            // steps but left to the lazy action to create.
            var showJackpotWinFactoryAction = new OnceFactoredLazyAction(
                () => _stickyController.GetShowJackpotWinAnimation());

            var updateUserBalanceAction = new FuncIntervalAction(_userDataProvider.UpdateUserBalance);

            // The order matters. The popup waits for the win animations and counter completion,
            // the zones are hidden and base reels set before the slot switch, and the balance
            // update comes before the free-spin win message.
            return new SeriesAction(
                new DelayAction(_config.Respins.DelayBeforeRespinsEnd),
                blackPearlsWinAnimation,
                zoneUnlockAnimation,
                showJackpotWinFactoryAction,
                _counterPanel.GetCompleteAction(),
                new LazyTaskAction(_reSpins.ShowEndPopupAsync, _stageHolder.CurrentStage.StageCancellationToken),
                _respinAnimationController.GetHideAllZonesAnimation(),
                new FuncIntervalAction(_respinAnimationController.SetRandomBaseReels),
                switchSlotAction,
                updateUserBalanceAction,
                new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<UpdateFreeSpinWinFromServer>()));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToEndRespins<SpinResponse>>("Stop", "EndOfRespins");
        }
    }
}
