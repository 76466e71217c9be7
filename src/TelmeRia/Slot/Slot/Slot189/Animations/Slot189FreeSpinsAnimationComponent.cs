/*
 * Runs the respins feature on top of the multi-engine free-spin animation flow. The transition
 * factories build stop and start-spin reel actions from the regular engine's configs. Run compares
 * the current and previous responses to decide whether respins start, end, unlock zones or only
 * refresh the counter. Zone steps are awaited one after another through the ActionLauncher. During
 * those steps the slot switcher animates zones and counters, and the progressive and sticky-icon
 * components are kept in step. The moon counter shows how many more moons a zone needs, taken from
 * per-zone unlock targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using TelmeRia.Slot.Slot.Slot189.Progressive;
using TelmeRia.Slot.SlotCommon.Slot189;
using Slots.Common;
using Slots.Common.Entities;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot189.Animations
{
    internal partial class Slot189FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent, IRunnerComponent
    {
        
        /// <summary>
        /// Used by Run to tell whether a respin session ended inside free spins, which skips the
        /// result popup and restores the free-spins counter in StopRespinsAsync.
        /// </summary>
        private readonly IActivityEngineDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();

        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Index of the engine whose reels, win lines, configs and sound models feed the line,
        /// scatter and start-spin animations.
        /// </summary>
        private readonly int _regularEngineIndex;
        private readonly Slot189Config _slotConfig;
        private readonly Slot189ProgressiveComponent _progressiveComponent;
        private readonly Slot189StickyIconComponent _stickyComponent;

        private Slot189SlotSwitcher _slotSwitcher;
        private ActionLauncher _actionLauncher;
        private Index _drawIndex;
        /// <summary>
        /// Per-zone moon targets indexed by zone id; the counter shows the target minus the current
        /// moon count.
        /// </summary>
        private List<int> _moreToUnlockValues;
        private SlotPopupController _slotPopupController;

        private const string WinReSpinPopupPath = "slot/popups/endrespins/scene.object";
        private IRespinsStateMachine<SpinResponse> _stateMachine;

        /// <summary>
        /// Added to ReSpinCount before it is shown, so a response with ReSpinCount 3 displays 2;
        /// subclasses can change the offset.
        /// </summary>
        protected virtual int ReSpinCountCorrection => -1;

        public Slot189FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators, int regularEngineIndex,
            Slot189Config slotConfig, Slot189ProgressiveComponent progressiveComponent, Slot189StickyIconComponent stickyComponent)
        {
            _landingAnimators = landingAnimators;
            _regularEngineIndex = regularEngineIndex;
            _slotConfig = slotConfig;
            _progressiveComponent = progressiveComponent;
            _stickyComponent = stickyComponent;
        }

        /// <summary>
        /// Stores the respins-typed state machine in _stateMachine while returning it as the base
        /// type; GetRespinsToMakeRequestAnimation reads that field, so this must have run first.
        /// </summary>
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }
        
        private Slot189SlotSwitcher CreateSlotSwitcher() =>
            new Slot189SlotSwitcher(_slotConfig, MachineEnvironment);

        /// <summary>
        /// The free-spins trigger handler is detached only when both the switcher and the state
        /// machine exist, which avoids dereferencing either when null.
        /// </summary>
        public override void Unsubscribe()
        {
            if (_slotSwitcher != null && GameStateMachine != null)
                GameStateMachine.ScatterToFreeSpin.Triggered -= _slotSwitcher.StartFreeSpinsAnimation;
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        /// <summary>
        /// Pauses queued animations while the game scene is inactive and resumes them once it is
        /// active again.
        /// </summary>
        private void OnActiveChanged(GameComponent pulser) => _actionLauncher.Pause = !pulser.Active;

        /// <summary>
        /// Produces only a pause of the configured Respins.FreeSpinsStartDelay, with no visual
        /// change.
        /// </summary>
        private AbstractIntervalAction GetFreeSpinsDelayAnimation(SpinResponse current, SpinResponse previous) =>
            new DelayAction(_slotConfig.Respins.FreeSpinsStartDelay);

        /// <summary>
        /// Free-spin win lines are shown for the regular engine only, using its free-spin config
        /// and the free-spin sound model's win sound.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig) =>
            new Slot137FreeSpinLineAction(_reelEngines[_regularEngineIndex],
                _responseHolder.SubWinLines[_regularEngineIndex],
                _slotParams.MultiLineModels[_regularEngineIndex],
                _linesRenderObjects[_regularEngineIndex],
                _gameConfigs[_regularEngineIndex].FreeSpinConfig,
                MachineEnvironment.FreeSpinSoundModel.GetWinSound());

        /// <summary>
        /// Scatter wins are also played on the regular engine, with that engine's scatter icon
        /// indices passed to the action.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response) =>
            new Slot137ScatterLineAction(_reelEngines[_regularEngineIndex], _responseHolder.SubViewReels[_regularEngineIndex],
                _responseHolder.SubWinLines[_regularEngineIndex], _slotParams.MultiLineModels[_regularEngineIndex],
                _linesRenderObjects[_regularEngineIndex],
                _gameConfigs[_regularEngineIndex].FreeSpinConfig, "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(), _slotParams.Params[_regularEngineIndex].ScatterIcons.Select(icon => icon.IconIndex));

        /// <summary>
        /// Hands the Stop state to the shared landing animators first, then builds one anticipated
        /// stop-with-landing action per engine index, and MultiEngineUtils runs these in parallel.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            Func<int, AbstractIntervalAction> action = (i) => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    spinConfig,
                    _gameConfigs[i].AnticipationConfig, soundModel,
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, false);
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, action);
        }

        /// <summary>
        /// Restores the respins screen after recovery. It announces an opened popup and a respins
        /// start, unlocks the progress bar and restarts its idle timer. It then shows, locks and
        /// activates the current zone with the respin and moon counters in one parallel step.
        /// </summary>
        private AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            MachineEnvironment.EventAggregator.SendMessage<Start>();
            _progressiveComponent.LockProgressBar(false);
            _progressiveComponent.StartIdleTimer();
            
            // Free spins are read from the wrapper's last spin result. When they are present their
            // counter is hidden, and StopRespinsAsync shows it again at the end; otherwise a
            // zero-length empty action fills that slot.
            var isFreeSpins = MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult.freeSpins > 0;
            var zoneId = current.GetActiveGameZone();
            return new ParallelInterval(
                isFreeSpins ? _slotSwitcher.GetFreeSpinsCounterVisibleAnimation(false) : new EmptyIntervalAction(0),
                _slotSwitcher.GetShowSlotZoneAnimation(zoneId),
                _slotSwitcher.GetZoneLockAnimation(zoneId),
                _slotSwitcher.GetShowRespinCounterAnimation((current.ReSpinCount  + ReSpinCountCorrection), true),
                _slotSwitcher.GetActivateEnginesByZoneAnimation(zoneId),
                GetUpdateMoonCounterAnimation(GameStateMachine.Stop.CurrentResponse, zoneId));
        }

        /// <summary>
        /// Shows the corrected respin count with its sound, then starts the next spin with the
        /// free-spin config.
        /// </summary>
        private AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            _slotSwitcher.UpdateRespinCounter(current.ReSpinCount + ReSpinCountCorrection);
            _slotSwitcher.PlayUpdateRespinCounterSound();
            return CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);
        }

        /// <summary>
        /// The stop of the spin that begins respins uses the regular spin config and the regular
        /// sound model.
        /// </summary>
        private AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current) =>
            CreateSlotStopAction(current, _gameConfigs[_regularEngineIndex].RegularSpinConfig, GetRegularSoundModel());

        private AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current) =>
            CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);

        /// <summary>
        /// Uses the free-spin config and sound when FreeSpinWasNotInterrupted holds for the two
        /// responses, otherwise the regular ones, then builds the shared stop action.
        /// </summary>
        private AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
        {
            var isFreeSpin = FreeSpinWasNotInterrupted(current, previous);
            var spinConfig = isFreeSpin
                ? _gameConfigs[_regularEngineIndex].FreeSpinConfig
                : _gameConfigs[_regularEngineIndex].RegularSpinConfig;
            IReelSoundModel soundModel = isFreeSpin
                ? MachineEnvironment.FreeSpinSoundModel
                : GetRegularSoundModel();
            return CreateSlotStopAction(current, spinConfig, soundModel);
        }

        private AbstractIntervalAction StopToRespinsAnimation(SpinResponse current) =>
            CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);

        /// <summary>
        /// Zero-length action, so this transition adds no reel animation.
        /// </summary>
        private AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current) => new EmptyIntervalAction(0);

        /// <summary>
        /// Runs the ending sequence, awaiting each step before the next. If the zone advanced, the
        /// old zone's moon counter is updated, the old zone is unlocked and the progressive moves
        /// to the new zone in a single step. The win animation uses the higher of the two zones, so
        /// old 1 and new 2 gives 2. Engines then return to zone 0 and icons unstick. The result
        /// popup shows outside free spins, zone 0 and the dimming are restored, the progress bar
        /// locks and an End event is sent.
        /// </summary>
        private async Task StopRespinsAsync(long winAmount, int oldZoneId, int newZoneId, bool isFreeSpins)
        {
            _progressiveComponent.StopIdleTimer();
            if (newZoneId > oldZoneId)
            {
                await UpdateMoonCounterAsync(CurrentResponse, PreviousResponse, oldZoneId);
                await _actionLauncher.StartActionAsync(_slotSwitcher.GetZoneUnlockAnimation(oldZoneId));
                _progressiveComponent.ChangeZone(newZoneId);
            }
            _slotSwitcher.PlayRespinEndSound();
            _progressiveComponent.OnEndRespins();
            _stickyComponent.ShowWinAnimation(newZoneId >= oldZoneId ? newZoneId : oldZoneId);

            await _actionLauncher.StartActionAsync(GetRespinsFinalAnimation());
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetActivateEnginesByZoneAnimation(0));
            _stickyComponent.UnStickIcons();
            
            await TryToShowRespinsEndPopupAsync(winAmount, isFreeSpins);
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetShowSlotZoneAnimation(0));
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetDimmingHideAnimation());
            _progressiveComponent.LockProgressBar(true);
            MachineEnvironment.EventAggregator.SendMessage<Events.RespinEvents.End>();
            
            if (isFreeSpins)
            {
                _slotSwitcher.SetFreeSpinsCounterVisible(true);
            }
        }

        /// <summary>
        /// Inside free spins no popup is shown, and a completed task lets the caller continue at
        /// once.
        /// </summary>
        private Task TryToShowRespinsEndPopupAsync(long winAmount, bool isFreeSpins)
        {
            return isFreeSpins ? Task.CompletedTask : ShowRespinResultPopupAsync(winAmount);
        }

        /// <summary>
        /// Plays the counter sound and refreshes the moon counter for the zone, then animates the
        /// respin counter to the count exactly as passed in.
        /// </summary>
        private async Task RetriggerRespinsAsync(int count, int zoneId)
        {
            _slotSwitcher.PlayUpdateRespinCounterSound();
            await UpdateMoonCounterAsync(CurrentResponse, PreviousResponse, zoneId);
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetUpdateRespinCounterAnimation(count));
        }

        /// <summary>
        /// Unlocks zones one at a time. For old 1 and new 3, it unlocks 1, moves the progressive to
        /// 2 and opens zone 2, then unlocks 2, moves to 3 and opens zone 3. When new is not above
        /// old the loop does nothing. The idle timer stays stopped for the whole walk and restarts
        /// afterwards.
        /// </summary>
        private async Task ChangeRespinsZoneAsync(int oldZoneId, int newZoneId)
        {
            _progressiveComponent.StopIdleTimer();
            await UpdateMoonCounterAsync(CurrentResponse, PreviousResponse, oldZoneId);
            var zoneCount = newZoneId - oldZoneId;
            for (int i = 0; i < zoneCount; i++)
            {
                await _actionLauncher.StartActionAsync(_slotSwitcher.GetZoneUnlockAnimation(oldZoneId + i));
                _progressiveComponent.ChangeZone(oldZoneId + i + 1);
                await ChangeZoneAsync(oldZoneId + i, oldZoneId + i + 1);
            }
            _progressiveComponent.StartIdleTimer();

        }

        /// <summary>
        /// Opens the zone being entered with the open effect, sticky icons and the moon counter for
        /// the new zone. It then shows the zone, activates its engines, locks it and hides the open
        /// effect, awaiting each step in order.
        /// </summary>
        private async Task ChangeZoneAsync(int oldZoneId, int newZoneId)
        {
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetShowZoneOpenAnimation(newZoneId));
            _stickyComponent.StickIcons(-1);
            UpdateMoonCounter(GameStateMachine.Stop.CurrentResponse, newZoneId);
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetShowSlotZoneAnimation(newZoneId));
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetActivateEnginesByZoneAnimation(newZoneId));
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetZoneLockAnimation(newZoneId));
            await _actionLauncher.StartActionAsync(_slotSwitcher.GetHideZoneOpenAnimation(newZoneId));
        }

        /// <summary>
        /// The final sound and the respin-complete animation play together.
        /// </summary>
        private AbstractIntervalAction GetRespinsFinalAnimation() =>
            new ParallelInterval(
                _slotSwitcher.GetPlayRespinFinalSoundAnimation(),
                _slotSwitcher.GetRespinCompleteAnimation());

        public override void Dispose()
        {
            _actionLauncher?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Returns an already finished task when the zone has no target, or when the moon count is
        /// unchanged since the previous response. Otherwise it shows the remaining moons clamped at
        /// zero: a target of 10 with 7 moons shows 3, and with 12 moons shows 0.
        /// </summary>
        private Task UpdateMoonCounterAsync(SpinResponse current, SpinResponse previous, int zoneId)
        {
            if (zoneId >= _moreToUnlockValues.Count)
                return Task.FromResult(new object());

            var moonCountCurrent = Slot189Helper.GetCurrentMoonCount(current);
            if (previous != null && Slot189Helper.GetCurrentMoonCount(previous) == moonCountCurrent)
                return Task.FromResult(new object());
            var moonCounter = _moreToUnlockValues[zoneId] - moonCountCurrent;
            return _slotSwitcher.UpdateMoreToUnlockCounterAsync(moonCounter < 0 ? 0 : moonCounter, zoneId);
        }

        /// <summary>
        /// Synchronous variant that never skips the update. A zone id past the list is clamped to
        /// the last zone, so with 3 targets zone 5 uses index 2, and the same clamped difference is
        /// shown.
        /// </summary>
        private void UpdateMoonCounter(SpinResponse current, int zoneId)
        {
            if (zoneId >= _moreToUnlockValues.Count)
                zoneId = _moreToUnlockValues.Count - 1;

            var moonCountCurrent = Slot189Helper.GetCurrentMoonCount(current);
            var moonCounter = _moreToUnlockValues[zoneId] - moonCountCurrent;
            _slotSwitcher.UpdateMoreToUnlockCounter(moonCounter < 0 ? 0 : moonCounter);
        }

        /// <summary>
        /// Wraps the synchronous update so it can sit inside a parallel interval; the response is
        /// captured when the action is built.
        /// </summary>
        private AbstractIntervalAction GetUpdateMoonCounterAnimation(SpinResponse current, int zoneId) =>
            new FuncIntervalAction(() => UpdateMoonCounter(current, zoneId), true);

        /// <summary>
        /// Cancellation while creating or showing the popup is swallowed, so the ending sequence
        /// goes on to its next step.
        /// </summary>
        private async Task ShowRespinResultPopupAsync(long winAmount)
        {
            try
            {
                var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupV3>(WinReSpinPopupPath);
                popup.SetWin(winAmount);
                await _slotPopupController.ShowAsyncV3(popup);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// AddRef holds the awaiter until the chosen branch finishes and Release runs. A count
        /// rising from 0 starts respins from zone 0, and a count falling to 0 ends them. With
        /// respins left, a higher next zone walks the zones and then refreshes the counter if the
        /// count did not drop. Without a zone change, the counter is refreshed only when the count
        /// did not drop.
        /// </summary>
        public async void Run(TelmeRia.Core.Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            var zoneId = current.GetActiveGameZone();
            var nextZoneId = current.GetNextGameZoneFeature();

            awaiter.AddRef();
            if (previous.ReSpinCount == 0 && current.ReSpinCount > 0)
                await StartRespinsAsync(current.ReSpinCount, 0, nextZoneId, current.FreeSpins.Count > 0);
            else if (previous.ReSpinCount > 0 && current.ReSpinCount == 0)
                await StopRespinsAsync(current.WinAmount, zoneId, nextZoneId,
                    _freeSpinsDetector.IsActive(null, current, previous));
            else if (current.ReSpinCount > 0 && nextZoneId > zoneId)
            {
                await ChangeRespinsZoneAsync(zoneId, nextZoneId);
                // With previous 3, current 3, zone 1 and next zone 2, the zones unlock up to 2 and
                // then the counter is refreshed to 3 for zone 2.
                if (current.ReSpinCount > 0 && current.ReSpinCount >= previous.ReSpinCount)
                    await RetriggerRespinsAsync(current.ReSpinCount, nextZoneId);
            }
            else if (current.ReSpinCount > 0 && current.ReSpinCount >= previous.ReSpinCount)
                await RetriggerRespinsAsync(current.ReSpinCount, nextZoneId);
            awaiter.Release();
        }

        /// <summary>
        /// Relies on _stateMachine, which is assigned only in GetStateMachineInternal.
        /// </summary>
        private AbstractIntervalAction GetRespinsToMakeRequestAnimation() =>
            RespinsToMakeRequestAnimation(_stateMachine.Stop.CurrentResponse);
    }
}
