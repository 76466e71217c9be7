/*
 * Keeps five progressive jackpot counters on the scene's "jackpot" panel and runs the quick-hit
 * jackpot feature after a spin stops. Each spin response updates each counter's prize pool and bet
 * multiplier. A counter's value is pool plus total bet times multiplier. The displayed value then
 * either snaps to that value or counts up from the previous value. Run, invoked as a runner after
 * the stop, checks the reels for five or more quick-hit symbols. On a hit it holds the awaiter,
 * plays the quick-hit animation, waits, shows the mini-slot popup with the matching jackpot's win,
 * then releases the awaiter and reports the combined win.
 */
using System;
using TelmeRia.Core;
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using TelmeRia.Slot.Components;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Monosyne.Scene.V3;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using TelmeRia.Slot.Events.BetEvents;
using System.Linq;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Shared.Slot.Events;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Core.BaseGame.GameTick;
using Monosyne.Ext;
using Monosyne.Scene.V3.ReelsEngine;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal class Slot150JackpotComponent : ListenerSlotComponent, IRunnerComponent, IJackpotComponent, IListener<BetChanged>, IListener<SlotEvents.BonusFinished> {
        /// <summary>
        /// One item per jackpot. Loops below hard-code 5, so this count must stay in step with
        /// them.
        /// </summary>
        private Slot150JackpotPanelItem[] _jackpotItems = Enumerable.Range(0, 5).Select(x => new Slot150JackpotPanelItem()).ToArray();

        /// <summary>
        /// Each jackpot shows its value in two text nodes, one in the "jackpot_N" node and one in
        /// "jackpot_N_top".
        /// </summary>
        private const int JackpotItemTextsCount = 2;
        private const int CountingTime = 2000;
        /// <summary>
        /// Spin increases below this are shown at once instead of counted.
        /// </summary>
        private const double DoNotCountUntil = 100;
        /// <summary>
        /// Largest amount a counter visibly counts up.
        /// </summary>
        private const double CountingDelta = 1000;

        /// <summary>
        /// Starts at 0, so the first BetChanged with a nonzero total bet refreshes the jackpots.
        /// </summary>
        private long _lastTotalBet;

        private GameComponent _jackpotHolder;
        private ActionActivator _actionActivator;
        private ActionActivator _quickHitActivator;
        
        private const int QuickHitFeatureWaitingTime = 3000;
        
        /// <summary>
        /// Scene nodes are numbered from 4, so item 0 binds to "jackpot_4" and item 4 binds to
        /// "jackpot_8".
        /// </summary>
        private const int StartJackpotIndex = 4;
        private const string SlotPopupsMiniSlotSceneObject = "slot/popups/mini-slot/scene.object";
        private SlotPopupController _slotPopupController;
        private Slot150QuickHitFeatureAnimator _quickHitFeatureAnimator;

        public override void Initialize() {
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _quickHitActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _jackpotHolder = MachineEnvironment.SlotScene.FindById("jackpot");
            
            for (int i = 0; i < 5; i++) {
                _jackpotItems[i].Texts = new BitmapTextNode[JackpotItemTextsCount];
                var jpBtnName = string.Format("jackpot_{0}", i + StartJackpotIndex);
                _jackpotItems[i].Texts[0] = _jackpotHolder.FindById(jpBtnName).FindById<BitmapTextNode>("JP_txt");
                _jackpotItems[i].Texts[1] = _jackpotHolder.FindById(jpBtnName + "_top").FindById<BitmapTextNode>("JP_txt");
            }

            // Handler unsubscribes itself on first entry, so the initial parse and display run
            // only once.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;

            _quickHitFeatureAnimator = new Slot150QuickHitFeatureAnimator((MultiEngineMachineEnvironment) MachineEnvironment,
                _jackpotItems.Length, Slot150Helper.QuickHitFeatureIconId);
        }

        protected void OnGameStart(SpinResponse current, SpinResponse previous) {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
            ParseProgressiveStates(current);

            UpdateJackpots(false);
            // Displays CurValue directly. This also overwrites the PrevValue that
            // UpdateJackpots(false) just set.
            StartJackpotsAnimations(true);
        }

        public void Handle(SlotEvents.BonusFinished message)
        {
            StartJackpotsAnimations(true);
        }

        public void Handle(BetChanged message) {
            // A BetChanged that leaves the total bet unchanged does nothing.
            if (_lastTotalBet != message.TotalBet) {
                UpdateJackpots(false);
                StartJackpotsAnimations(true);
                _lastTotalBet = message.TotalBet;
            }
        }

        private void ParseProgressiveStates(SpinResponse spinResult) {
            var states = spinResult?.ProgressiveStates;
            if (states == null) return;
            for (int i = 0; i < states.Count; i++) {
                var state = states[i];
                var id = state.id;
                // States whose id is outside the five items are skipped.
                if (id < 0 || id >= _jackpotItems.Length) continue;
                var item = _jackpotItems[id];
                item.PrizePool = state.coinsPrizePool;
                if (state.checkpoints != null) {
                    double multiplier = 1;
                    for (int j = 0; j < state.checkpoints.Count; j++) {
                        // If more than one checkpoint has this type, the last one wins. With none,
                        // the multiplier stays 1.
                        if (state.checkpoints[j].winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE") {
                            multiplier = state.checkpoints[j].ValueAsDouble();
                        }
                    }
                    item.Multiplier = multiplier;
                    // Example: total bet 100, multiplier 50 and prize pool 2000 give a win amount
                    // of 7000. Multiplier and WinAmount change only when checkpoints are present,
                    // but PrizePool always changes.
                    item.WinAmount = (long)Math.Round(spinResult.GetTotalBet() * multiplier + state.coinsPrizePool);
                }
            }

        }

        private void UpdateJackpots(bool onSpin)
        {
            for (int i = 0; i < 5; i++)
            {
                var jackpotItem = _jackpotItems[i];

                // Uses the bet manager's current value, not the bet stored in the response as
                // ParseProgressiveStates does.
                var totalBet = MachineEnvironment.BetManager.TotalFeatureValue;
                var multiplier = jackpotItem.Multiplier;
                var jpPrizePool = jackpotItem.PrizePool;

                var value = jpPrizePool + totalBet * multiplier;
                jackpotItem.CurValue = value;

                if (onSpin) {
                    var delta = jackpotItem.CurValue - jackpotItem.PrevValue;
                    // On a spin, small rises snap and large rises are clamped. For example, Cur
                    // 5000 and Prev 3000 give a delta of 2000, so Prev becomes 4000 and the
                    // counter counts the last 1000.
                    if (delta < DoNotCountUntil) {
                        jackpotItem.PrevValue = jackpotItem.CurValue;
                    } else if (delta > CountingDelta) {
                        jackpotItem.PrevValue = jackpotItem.CurValue - CountingDelta;
                    }
                } else {
                    // Off a spin, counting starts 1000 below the value, or at half the value when
                    // it is 1000 or less. For example, 600 starts from 300.
                    var delta = jackpotItem.CurValue > CountingDelta ? CountingDelta : jackpotItem.CurValue / 2;
                    jackpotItem.PrevValue = jackpotItem.CurValue - delta;
                }
            }
        }

        /// <summary>
        /// With doNotCount, every counter is set to CurValue at once. Otherwise each counts from
        /// PrevValue to CurValue over CountingTime, and all counters run in parallel with an
        /// optional extra action.
        /// </summary>
        private void StartJackpotsAnimations(bool doNotCount = false, AbstractIntervalAction action = null) {
            List<AbstractIntervalAction> actions = null;

            for (int i = 0; i < 5; i++) {
                var closureI = i;
                Action<double> valueChangeProc = x => {
                    // PrevValue follows the shown value, so a later count starts from whatever is
                    // on screen.
                    _jackpotItems[closureI].PrevValue = x;
                    _jackpotItems[closureI].Texts[0].GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                    _jackpotItems[closureI].Texts[1].GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                };
                if (doNotCount) {
                    valueChangeProc(_jackpotItems[i].CurValue);
                    _jackpotItems[i].CountingAnimation = null;
                } else {
                    var jackpotAnimation = new InterpolateIntervalAction<double>().WithParameters(
                        CountingTime,
                        _jackpotItems[i].PrevValue,
                        _jackpotItems[i].CurValue,
                        MathHelper.LinearInterpolation);
                    jackpotAnimation.ValueChange += valueChangeProc;
                    _jackpotItems[i].CountingAnimation = jackpotAnimation;

                    if (actions == null) actions = new List<AbstractIntervalAction>();
                    actions.Add(jackpotAnimation);
                }
            }

            if (action != null) {
                if (actions != null) {
                    actions.Add(action);
                } else {
                    actions = new List<AbstractIntervalAction> { action };
                }
            }

            // Stopping first cancels any counting still running. If nothing new is queued, the
            // activator stays stopped.
            _actionActivator.Stop();
            if (actions != null) {
                _actionActivator.Action = new ParallelInterval(actions);
                _actionActivator.Start();
            }
        }

        /// <summary>
        /// async void, so the caller learns of completion only through the awaiter. AddRef and
        /// Release bracket the feature so the runner waits for the popup.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            var spinResponse = GameStateMachine.Stop.CurrentResponse;
            ParseProgressiveStates(spinResponse);
            
            UpdateJackpots(true);
            StartJackpotsAnimations();

            var itemsCount = Slot150Helper.CalculateIconsCount(spinResponse.ViewReels);
            // Without a jackpot win, the runner returns before AddRef, so it never holds the
            // awaiter.
            if (!Slot150Helper.IsJackpotWin(itemsCount))
                return;

            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
         
            _quickHitActivator.Action = _quickHitFeatureAnimator.GetQuickHitFeatureAction(itemsCount);

            // The symbol count picks the jackpot, so 5 symbols use item 0 and 7 symbols use item
            // 2.
            Slot150JackpotPanelItem winItem = _jackpotItems[itemsCount - 5];

            try
            {
                _quickHitActivator.Start();
                // Cancelling the token ends the wait or the popup. The catch below swallows that,
                // so Release and the updates after the try still run.
                await GameTimer.Wait(QuickHitFeatureWaitingTime, token: MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopup(winItem.WinAmount);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The panel is reset whether the feature completes or is canceled.
                _quickHitFeatureAnimator.ResetPanel();
            }

            awaiter.Release();

            UpdateJackpots(false);
            StartJackpotsAnimations(true);

            // The reported win adds the jackpot win to the spin's own win.
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(winItem.WinAmount + spinResponse.WinAmount, 0));

            // PopupIsClosed is sent only for non-scatter spins, even though PopupIsOpened was sent
            // unconditionally.
            if (!spinResponse.IsScatter) {
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
        }

        private async Task ShowPopup(long winAmount) {
            var popup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<InnerJackpotPopupWithSkipV3>(SlotPopupsMiniSlotSceneObject);
            popup.SetWin(winAmount);
            await _slotPopupController.ShowAsyncV3(popup);
        }

        public override void Deinitialize() {
            _actionActivator?.Stop();
            _quickHitActivator?.Stop();
            base.Deinitialize();
        }


        public void UpdateJackpotToMax() {
            StartJackpotsAnimations(true);
        }

        public long GetJackpotValue(int index) {
            // Fractional values are truncated to a whole number.
            return (long)_jackpotItems[index].CurValue;
        }

        public void ResetJackpotManually(int index) {
            // Not needed since we're resetting it with every spin
        }

        public void SetActive(bool isActive) {
            // Inactive jackpots are shown with the "dimmed" state rather than hidden.
            _jackpotHolder.PostStateMachineEvent(isActive ? "on" : "dimmed");
        }
    }
    
    /// <summary>
    /// Adds the two text nodes to a jackpot item: index 0 in the main node and index 1 in the
    /// "_top" node.
    /// </summary>
    public class Slot150JackpotPanelItem : JackpotPanelItem {
        public BitmapTextNode[] Texts;
    }
}
