/*
 * Drives the entry into, exit from and recovery of free spins. Begin and End start their popup
 * without awaiting it, so the popup and the scene changes overlap, and they await the popup only
 * at the end. Recovery rebuilds the free-spin scene from the start-game response with no popup,
 * then shows the saved hunter and the sticky icons. Begin and Recovery both send a Started event
 * built from the response's free-spin counts. End sends Ended and PopupIsClosed only after its
 * popup completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Zenject.Reseedables;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Battle.Indicator;
using TelmeRia.Slot.Slot.Slot272.Battle.Popups;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Controller;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.FreeSpins
{
    internal class Slot272FreeSpinsController
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly IFramePulse _framePulse;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlot272AnimEngineController _animEngine;
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot272BattleController _battleController;
        private readonly ISlot272StickyController _stickyController;
        private readonly Slot272BattleSoundProvider _soundProvider;
        private readonly Slot272FreeSpinsIndicatorController _freeSpinsIndicatorController;
        private readonly ISlot272SmartFakeReelsController _smartFakeReelsController;
        private readonly Slot272LeaderBoardController _leaderBoardController;
        private readonly Slot272MegaSymbolBackgroundChanger _backgroundChanger;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly Slot256BetManager _betManager;

        public Slot272FreeSpinsController(
            ISlot272BattleConfig battleConfig, 
            IFramePulse framePulse,
            IEventAggregator eventAggregator,
            ISlot272AnimEngineController animEngine, 
            ISlotSwitcherController switcher,
            ISlot272BattleController battleController, 
            ISlot272StickyController stickyController,
            Slot272BattleSoundProvider soundProvider, 
            Slot272FreeSpinsIndicatorController freeSpinsIndicatorController,
            ISlot272SmartFakeReelsController smartFakeReelsController, 
            Slot272LeaderBoardController leaderBoardController,
            Slot272MegaSymbolBackgroundChanger backgroundChanger, 
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider, 
            IMachineOpenPopupManager machineOpenPopupManager,
            Slot256BetManager betManager)
        {
            _battleConfig = battleConfig;
            _framePulse = framePulse;
            _eventAggregator = eventAggregator;
            _animEngine = animEngine;
            _switcher = switcher;
            _battleController = battleController;
            _stickyController = stickyController;
            _soundProvider = soundProvider;
            _freeSpinsIndicatorController = freeSpinsIndicatorController;
            _smartFakeReelsController = smartFakeReelsController;
            _leaderBoardController = leaderBoardController;
            _backgroundChanger = backgroundChanger;
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _machineOpenPopupManager = machineOpenPopupManager;
            _betManager = betManager;
        }

        public async Task BeginFreeSpinsAsync(CancellationToken token)
        {
            // If we are going from existing free spins. do not process popup start and fire event 
            var freeSpinsAdded = _responseProvider.Previous?.FreeSpins.Count > 0 &&
                                 _responseProvider.Current.FreeSpins.Count >= _responseProvider.Previous?.FreeSpins.Count;
            // Take the early return only when the previous response had free spins and the current
            // count is not lower. For example, previous 3 and current 5 returns here, skipping the
            // background, battle and hunter setup as well. A null or zero previous count fails the
            // lifted comparison and goes on, and so does a current count below the previous one.
            if (freeSpinsAdded)
                return;
            
            // The first argument is 0, followed by the total free spins, the FreeSpins count and
            // the mode id. These are the same values the start popup's dto receives.
            _eventAggregator.SendMessage(new Started(0, _responseProvider.Current.TotalFreeSpins,
                _responseProvider.Current.FreeSpins.Count, _responseProvider.Current.freeSpinModeId));

            // The popup is started but not awaited here, so the steps below run while it is open.
            // A fault or cancellation in it surfaces only at the await near the end.
            var popupTask = ShowFreeSpinsStartPopupAsync(token);

            // The delay runs on the frame pulse and honours the token, and it comes before the
            // anim engine is turned off.
            await GameTimer.Wait(_battleConfig.DelayAfterFreeSpinsPopupShow, _framePulse, token);

            _animEngine.SetAnimEngineActive(false);

            await _backgroundChanger.ChangeToFreeSpinsAsync(token);

            // The indicator reset, the switch to free spins, the fake reels and the leaderboard
            // hiding all happen only after the background change completes.
            _freeSpinsIndicatorController.Reset();
            _switcher.SwitchToFreeSpins();
            _smartFakeReelsController.SetFreeSpinDefaulFakeReels();
            _leaderBoardController.HideLeaderBoardPanel();

            await _battleController.UndimAsync(token);
            // A fresh start always shows hunter 0. Recovery instead shows the hunter index saved
            // in the response.
            await _battleController.ShowHunterAsync(0, token);
            
            await popupTask;
            // The hunter-ready sound for hunter 0 plays only after the start popup has finished.
            _soundProvider.PlayHunterReadySound(0);
        }

        public async Task EndFreeSpinsAsync(CancellationToken token)
        {
            // The end popup likewise runs alongside the teardown below and is awaited before the
            // end events are sent.
            var popupTask = ShowFreeSpinsEndPopupAsync(token);

            await GameTimer.Wait(_battleConfig.DelayAfterFreeSpinsPopupShow, _framePulse, token);

            _animEngine.SetAnimEngineActive(false);

            // Fake reels and the leaderboard revert before the background change here. In
            // BeginFreeSpinsAsync they follow it.
            _smartFakeReelsController.SetBaseGameDefaulFakeReels();
            _leaderBoardController.ShowLeaderBoardPanel();
            
            await _backgroundChanger.ChangeToBaseGameAsync(token);

            await _battleController.HideBattleAsync(token);
            await _battleController.UndimAsync(token);

            // The switch to regular play comes only after the battle is hidden and undimmed.
            // Sticky icons are cleared after that.
            _switcher.SwitchToRegular();
            
            _stickyController.UnStickIcons();
            
            await popupTask;

            // These messages are skipped when the popup task faults or is cancelled, because the
            // await above throws first.
            _eventAggregator.SendMessage<Ended>();
            _eventAggregator.SendMessage<TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsClosed>();
        }

        /// <summary>
        /// Restores free spins from the start-game response instead of the current spin response.
        /// It has no popup, no delay, no anim-engine change and no indicator reset, and it finishes
        /// by showing the sticky controller's initial icons.
        /// </summary>
        public async Task RecoveryFreeSpinsAsync(CancellationToken token)
        {
            var response = _startGameResponseProvider.Response.SpinResponse;
            // The saved hunter index is read from the same progressive slot that the free-spin
            // step uses.
            var hunterId = response.GetProgressValue(_battleConfig.HunterIndexProgressiveId);
            
            _eventAggregator.SendMessage(new Started(0, response.TotalFreeSpins,
                response.FreeSpins.Count, response.freeSpinModeId));

            await _backgroundChanger.ChangeToFreeSpinsAsync(token);
            _switcher.SwitchToFreeSpins();
            _smartFakeReelsController.SetFreeSpinDefaulFakeReels();
            _leaderBoardController.HideLeaderBoardPanel();

            await _battleController.UndimAsync(token);
            await _battleController.ShowHunterAsync(hunterId, token);
            await _stickyController.ShowInitialIconsAsync(token);
        }

        /// <summary>
        /// Builds the start dto from the current response with a leading 0, matching the Started
        /// event. The popup opens under the FreeSpinsStartPopup_Show blocking command.
        /// </summary>
        private Task ShowFreeSpinsStartPopupAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;
            
            var dto = new FreeSpinStartDto(0, response.TotalFreeSpins,
                response.FreeSpins.Count, response.freeSpinModeId);
            
            return _machineOpenPopupManager.OpenPopupAsync<FreeSpinsStartPopupController, FreeSpinStartDto, Unit>(
                dto, token, BlockingActionCommandType.FreeSpinsStartPopup_Show, true);
        }

        private Task ShowFreeSpinsEndPopupAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;
            // The dto combines FreeSpinsAmount, TotalFreeSpins and BonusNumber with whether the
            // bet manager has feature bet enabled at the moment the popup opens.
            var dto = new Slot272EndFreeSpinDto(response.FreeSpinsAmount, response.TotalFreeSpins,
                _betManager.IsFeatureBetEnabled, response.BonusNumber);
            
            return _machineOpenPopupManager.OpenPopupAsync
                <Slot272FreeSpinsEndPopupController, Slot272EndFreeSpinDto, Unit>(dto, token,
                    BlockingActionCommandType.FreeSpinsEndPopup_Show, true);
        }
    }
}
