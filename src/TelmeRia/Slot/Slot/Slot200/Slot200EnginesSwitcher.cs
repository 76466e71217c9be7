/*
 * Switches the slot between its regular reel engine and the respin engines by comparing respin
 * counts in CurrentResponse and PreviousResponse. When respins start, Run plays the intro, swaps
 * engines and restarts the spin. While respins are renewed, Run waits on a counter update queued
 * when the last respin engine stops its tall-icon reel. When respins finish, it plays the outro
 * and copies win lines and view reels back to the main engine. Recovery activates respins without
 * an intro and sets _isRecovery, which changes how main icons are restored. Subscribe must run
 * before Unsubscribe, which uses the environment Subscribe caches.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot200
{
    internal class Slot200EnginesSwitcher : ListenerSlotComponent<SpinResult, IRespinsStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse>>,
                                            IListener<Start>, IListener<End>, IRunnerComponent
    {
        /// <summary>
        /// Run starts the intro animation, waits this long, then swaps engines while the animation
        /// is still playing.
        /// </summary>
        private const int DelayBeforeSwitchingScene = 1000; // ms
        private const int DelayBeforeSwitchingIcons = 200;  // ms

        private readonly IRespinAnimation _animator;
        private readonly IHotspotAnimation _hotspotAnimator;
        private readonly IStikyIconAnimator _stikyIconAnimator;
        private readonly ISlot200ViewReelsProcessor _viewReelsProcessor;
        private MultiEngineMachineEnvironment _multiEnvironment;

        /// <summary>
        /// Set by OnRespinsRecovery and cleared on a fresh start in Run; passed to
        /// SetMainEngineIcons when respins end.
        /// </summary>
        private bool _isRecovery;
        /// <summary>
        /// Counter animation started by OnLastLineReelStoped; Run awaits it once and then clears
        /// it, so the next renewal starts a new one.
        /// </summary>
        private Task _updateCountTask;

        public Slot200EnginesSwitcher(IRespinAnimation animator, IHotspotAnimation hotspotAnimator, IStikyIconAnimator stikyIconAnimator, ISlot200ViewReelsProcessor viewReelsProcessor)
        {
            _animator = animator;
            _hotspotAnimator = hotspotAnimator;
            _stikyIconAnimator = stikyIconAnimator;
            _viewReelsProcessor = viewReelsProcessor;
        }

        /// <summary>
        /// Examples: previous 0 and current 3 gives IsStarts; previous 1 and current 0 gives
        /// IsFinished; previous 2 and current 2 or 3 gives IsRenewed, while previous 3 and current
        /// 2 matches none.
        /// </summary>
        public bool IsStarts => RespinsCount > 0 && PreviousRespinsCount == 0;
        public bool IsFinished => RespinsCount == 0 && PreviousRespinsCount > 0;
        public bool IsRenewed => RespinsCount > 0 && RespinsCount >= PreviousRespinsCount;

        private int RespinsCount => CurrentResponse.ReSpinCount;
        private int PreviousRespinsCount => PreviousResponse.ReSpinCount;

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.RespinsRecovery.Entering += OnRespinsRecovery;
            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.MakeRequest.Entering += OnMakeRequest;
            // Cached for Unsubscribe and ChangeEngineState; the cast throws InvalidCastException
            // if the environment is not multi-engine.
            _multiEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Reel stops are observed only on the engine at index LastRespinEngines (3), the last
            // respin engine.
            _multiEnvironment.MultiReelEngines.ReelEngines[Slot200Constants.LastRespinEngines].ReelStoped += OnLastLineReelStoped;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.RespinsRecovery.Entering -= OnRespinsRecovery;
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.MakeRequest.Entering -= OnMakeRequest;
            }
            _multiEnvironment.MultiReelEngines.ReelEngines[Slot200Constants.LastRespinEngines].ReelStoped -= OnLastLineReelStoped;
            base.Unsubscribe();
        }

        public void Handle(Start message)
        {
            _animator.SetFreeSpinBg();
            _animator.DisableMonopolyButton();
        }
        public void Handle(End message)
        {
            _animator.SetRegularSpinBg();
            _animator.EnableMonopolyButton();
            _animator.EnableQuests();
        }

        /// <summary>
        /// Each AddRef/Release pair keeps the runner's awaiter held until the animations finish.
        /// Only one branch runs per call, and a start takes precedence over a pending counter
        /// update.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (IsStarts)
            {

                awaiter.AddRef();
                _isRecovery = false;
                _hotspotAnimator.HideBoth();
                _animator.SetCount(RespinsCount);
                var respinsAsync = _animator.ShowRespinsAsync();
                await Task.Delay(DelayBeforeSwitchingScene);
                ActivateRespins();
                _stikyIconAnimator.StickDimmedIcons(CurrentResponse.ViewReels);
                await respinsAsync;
                awaiter.Release();
                MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.Start());
                // Stopping and spinning again at once launches the first respin on the engines
                // just activated.
                GameStateMachine.DoStop();
                GameStateMachine.DoSpin();
            }
            else if (_updateCountTask != null)
            {
                awaiter.AddRef();
                await _updateCountTask;
                awaiter.Release();
                _updateCountTask = null;
            }
            else if (IsFinished)
            {
                awaiter.AddRef();
                // Whether free spins remain decides whether the main slot returns to the free-spin
                // background and panel or to regular play.
                await ActivateMainSlotAsync(CurrentResponse.FreeSpins.Count > 0);
                awaiter.Release();
                // These steps run after the awaiter is released, so the runner no longer waits on
                // them.
                CopyWinLinesToMainEngine();
                TryActivateMainEngine();
            }
        }

        private void OnLastLineReelStoped(int reelIndex)
        {
            // Only a renewed respin, and only the stop of reel 2, starts the counter animation;
            // Run then awaits it.
            if (IsRenewed && reelIndex == Slot200Constants.TallIconReelIndex)
            {
                _updateCountTask = _animator.UpdateCountAsync(RespinsCount, true);
            }
        }

        private void TryActivateMainEngine()
        {
            // PopupIsClosed is sent only when neither free spins nor respins remain and the
            // previous response still had respins.
            if (CurrentResponse.FreeSpins.Count == 0 && CurrentResponse.ReSpinCount == 0)
            {
                if (PreviousResponse?.ReSpinCount > 0)
                {
                    MachineEnvironment.EventAggregator.SendMessage(new TelmeRia.Shared.Slot.Events.SlotEvents.PopupIsClosed());
                }
            }
        }

        private void OnRespinsRecovery()
        {
            // Recovery path: no intro animation and no DoSpin, but the flag is set so icons are
            // later restored in recovery mode.
            _isRecovery = true;
            _hotspotAnimator.HideBoth();
            _stikyIconAnimator.StickDimmedIcons(CurrentResponse.ViewReels);
            ActivateRespins();
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.Start());
        }

        private void CopyWinLinesToMainEngine()
        {
            if (CurrentResponse.WinLines?.Count > 0)
            {
                // Entry 0 receives a new list copied from the respin win lines; it is left
                // unchanged when there are none.
                _multiEnvironment.MultiResponseHolder.SubWinLines[0] = CurrentResponse.WinLines.ToList();
            }
        }

        private async Task ActivateMainSlotAsync(bool isFreeSpins)
        {
            _stikyIconAnimator.UnDimIcons();
            // Hiding the witch runs alongside hiding the respins, and both finish before the End
            // event is sent.
            var hideWitch = _stikyIconAnimator.HideTallWitchAsync();
            await _animator.HideRespinsAsync();
            await hideWitch;
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.End());
            // The popup is awaited only at the end, so icons and UI are restored while it shows,
            // and engines switch back after it closes.
            var respinPopupTask = _animator.ShowRespinsWinPopupAsync(CurrentResponse.WinAmount);
            CopyRespinViewReelsToMainSlot();
            await Task.Delay(DelayBeforeSwitchingIcons);
            _stikyIconAnimator.ClearStyckIcons();
            _animator.ShowMainSlot();
            _animator.EnableQuests();
            if (isFreeSpins)
            {
                _animator.SetFreeSpinBg();
                _animator.ShowFreeSpinsPanel();
            }
            else
            {
                _hotspotAnimator.ResetSpots();
                _animator.EnableMonopolyButton();
            }
            await respinPopupTask;
            ChangeEngineState(isRegularEngineActive: true);
        }

        private void ActivateRespins()
        {
            _stikyIconAnimator.DimIcons();
            _animator.DisableMonopolyButton();
            _animator.DisableQuests();
            _animator.SetRegularSpinBg();
            _animator.ShowRespinsSlot();

            // When cancellation is requested, the UI still switches to the respin view, but the
            // free-spin panel, the tall witch and the engine states are left unchanged.
            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                _animator.HideFreeSpinsPanel();
                _stikyIconAnimator.StickTallWitch();
                ChangeEngineState(isRegularEngineActive: false);
            }
        }

        private void OnMakeRequest()
        {
            if (RespinsCount > 0)
            {
                // Shows the count minus the spin about to be requested, for example 3 becomes 2;
                // the task is not awaited.
                _animator.UpdateCountAsync(RespinsCount - 1, false);
            }
        }

        private void FreeSpinRecoveryParamedEntered(TelmeRia.Core.ReelNetAPI.SpinResponse current, TelmeRia.Core.ReelNetAPI.SpinResponse previous)
        {
            _animator.SetFreeSpinBg();
        }

        private void CopyRespinViewReelsToMainSlot()
        {
            _stikyIconAnimator.SetMainEngineIcons(_viewReelsProcessor.GetOriginalViewReels(), _isRecovery);
        }

        private void ChangeEngineState(bool isRegularEngineActive)
        {
            _multiEnvironment.MultiReelEngines.ReelEngines[Slot200Constants.RegularEngineIndex].Active = isRegularEngineActive;
            // Example: true makes engine 0 active and engines 1, 2 and 3 inactive; false does the
            // reverse.
            Slot200Constants.RespinsEngines.ForEach(i => _multiEnvironment.MultiReelEngines.ReelEngines[i].Active = !isRegularEngineActive);
        }
    }
}
