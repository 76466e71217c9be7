/*
 * Tracks three progressive jackpot panels from server spin responses and bet changes, and plays
 * the jackpot win sequence. ParseProgressiveStates copies each progressive state into its panel
 * item: prize pool, win flag, multiplier, win amount and a count of icon 29. UpdateJackpots turns
 * that into a target CurValue and a starting PrevValue, and StartJackpotsAnimations counts each
 * panel's text from PrevValue to CurValue under one shared action activator. Run marks the winning
 * panel and reel symbols, waits, shows the popup, resumes the state machine and sends a Win. Every
 * handler mutates the same panel items, so each applies parse, then update, then animate in that
 * order.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Content;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using MinigameEngine;
using Monosyne.Scene;

namespace TelmeRia.Slot.Slot.Slot119.Jackpot
{
    internal class Slot119JackpotComponent:Slot119BaseJackpotComponent, IRunnerComponent,
        IListener<BetChanged>,
        IListener<Start>,
        IListener<End>
    {
        /// <summary>
        /// Created in Initialize, so ShowPopup depends on Initialize having run first.
        /// </summary>
        private SlotPopupController _slotPopupController;

        protected virtual string PopupPath {
            get { return "slot/popups/doubloon_jackpot/scene.object"; }
        }
        
        /// <summary>
        /// Parsing with isInit true records pools and multipliers but does not mark a jackpot in
        /// the restored response as newly won.
        /// </summary>
        protected override void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            base.OnGameStart(current, previous);
            ParseProgressiveStates(current, true);
            UpdateJackpots(false);
            
            // When free spins are running, PrevValue is set equal to CurValue, so the animation
            // that follows has nothing to count.
            if (current.FreeSpins.Count > 0)
            {
                OnFreeSpinsStart();
            }
            
            StartJackpotsAnimations(false);
        }

        public override void Initialize() {
            base.Initialize();
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }
        
        /// <summary>
        /// Only a total bet that differs from _lastTotalBet triggers a recompute, so repeated
        /// messages with the same bet are ignored; doNotCount shows the new values at once.
        /// </summary>
        public void Handle(BetChanged message)
        {
            if (_lastTotalBet != message.TotalBet)
            {
                UpdateJackpots(false);
                StartJackpotsAnimations(true);
                _lastTotalBet = message.TotalBet;
            }
        }
        
        public void Handle(Start e)
        {
            OnFreeSpinsStart();
            StartJackpotsAnimations(false);
        }

        /// <summary>
        /// The recompute uses onSpin false, so a panel still flagged as won shows its value without
        /// the prize pool.
        /// </summary>
        public void Handle(End e)
        {
            UpdateJackpots(false);
            StartJackpotsAnimations(false);
        }
        
        private void ShowDarkness(bool visible)
        {
            if (_jackpotDarkness != null)
            {
                _jackpotDarkness.PostStateMachineEvent(visible ? "fs" : "empty");
            }
        }

        /// <summary>
        /// Returns without change when the response is null or ProgressiveStates is not a
        /// List&lt;ProgressiveState&gt;.
        /// </summary>
        private void ParseProgressiveStates(SpinResponse spinResult, bool isInit = false) {
            if (spinResult == null) {
                return;
            }

            if(!(spinResult.ProgressiveStates is List<ProgressiveState> progressiveStates)) {
                return;
            }

            for(int i = 0; i < progressiveStates.Count; i++) {
                ProgressiveState state = progressiveStates[i];

                // State ids 1 to 3 map to panel indexes 0 to 2; any other id is ignored.
                int panelIndex = state.id - 1;

                if(panelIndex >= 0 && panelIndex < 3) {
                    JackpotPanelItem jackpotItem = _jackpotItems[panelIndex];
                    // The previous spin's win flag moves to IsAfterWin, which makes UpdateJackpots
                    // skip delta clamping on the spin after a win.
                    jackpotItem.IsAfterWin = jackpotItem.IsWin;
                    jackpotItem.IsWin = false;
                    jackpotItem.PrizePool = state.coinsPrizePool;
                        
                    // A state with checkpoints counts as a win unless parsing at init; without
                    // checkpoints the item's Multiplier keeps its earlier value.
                    if(state.checkpoints != null) {
                        jackpotItem.IsWin = !isInit;
                        double winAmount = 0;
                        double multiplier = 1;

                        // Defaults are multiplier 1 and win 0, and a later checkpoint of the same
                        // type overwrites an earlier one.
                        for(int j = 0; j < state.checkpoints.Count; j++) {
                            switch(state.checkpoints[j].winType) {
                                case "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE":
                                    multiplier = state.checkpoints[j].ValueAsDouble();
                                    break;
                                
                                case "COLLECT_COINS_PRIZE_POOL":
                                    winAmount = state.checkpoints[j].ValueAsDouble();
                                    break;
                            }
                        }

                        jackpotItem.Multiplier = multiplier;

                        // Example: total bet 50, multiplier 20 and a pool prize of 1000 give 50 ×
                        // 20 + 1000 = 2000.
                        jackpotItem.WinAmount = (long)Math.Round(spinResult.GetTotalBet() * multiplier + winAmount);

                        // Icon 29 is counted across the whole view grid, not per panel; Run and
                        // the popup use this count to pick grand, major or minor.
                        jackpotItem.IconsAmount = 0;

                        foreach(List<int> list in spinResult.ViewReels) {
                            foreach(int icon in list) {
                                if(icon == 29) {
                                    jackpotItem.IconsAmount++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CurValue is the prize pool plus TotalFeatureValue times the panel multiplier; the pool
        /// is dropped for a won panel when not on a spin. Example: pool 1000, feature value 50 and
        /// multiplier 20 give 2000.
        /// </summary>
        private void UpdateJackpots(bool onSpin) {
            for(int i = 0; i < 3; i++) {
                JackpotPanelItem jackpotItem = _jackpotItems[i];
                
                long totalValue = MachineEnvironment.BetManager.TotalFeatureValue;
                double multiplier = jackpotItem.Multiplier;
                
                double currentValue = ((!onSpin && jackpotItem.IsWin) ? 0 : jackpotItem.PrizePool) + (totalValue * multiplier);
                
                jackpotItem.CurValue = currentValue;

                // On a spin that does not follow a win, a rise under 100 snaps without counting,
                // and a rise above CountingDelta is clamped. Example: with CountingDelta 500, Prev
                // 1000 and Cur 1800, PrevValue becomes 1300. Rises in between count from the last
                // displayed value.
                if(onSpin && !jackpotItem.IsAfterWin) {
                    var delta = jackpotItem.CurValue - jackpotItem.PrevValue;
                    if (delta < 100)
                    {
                        jackpotItem.PrevValue = jackpotItem.CurValue;
                    }
                    else if(delta > CountingDelta) {
                        jackpotItem.PrevValue = jackpotItem.CurValue - CountingDelta;
                    }
                } else {
                    // Otherwise counting starts CountingDelta below the target, or at half the
                    // target when the target is not above CountingDelta. Example: Cur 300 with
                    // CountingDelta 500 gives PrevValue 150.
                    var delta = jackpotItem.CurValue > CountingDelta ? CountingDelta : jackpotItem.CurValue / 2;
                    jackpotItem.PrevValue = jackpotItem.CurValue - delta;
                }
            }
        }

        private void OnFreeSpinsStart()
        {
            for (int i = 0; i < 3; i++)
            {
                _jackpotItems[i].PrevValue = _jackpotItems[i].CurValue;
            }
        }

        /// <summary>
        /// Each tick writes the shown value back into PrevValue, so a count that is replaced midway
        /// resumes from what is on screen.
        /// </summary>
        private void StartJackpotsAnimations(bool doNotCount = false) {
            List<AbstractIntervalAction> runningIntervals = null;
            
            for(int i = 0; i < 3; i++) {
                // The loop index is copied so each lambda keeps its own panel index.
                int closureI = i;
                Action<double> action = x => {
                    _jackpotItems[closureI].PrevValue = x;
                    _jackpotItems[closureI].TextComponent.GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                };
                if (doNotCount)
                {
                    action(_jackpotItems[i].CurValue);
                    // Clearing CountingAnimation stops Run from later stretching an animation that
                    // is not running.
                    _jackpotItems[i].CountingAnimation = null;
                }
                else
                {
                    InterpolateIntervalAction<double> interval = new InterpolateIntervalAction<double>().WithParameters(30000f, _jackpotItems[i].PrevValue, _jackpotItems[i].CurValue, MathHelper.LinearInterpolation);

                    interval.ValueChange += action;

                    _jackpotItems[i].CountingAnimation = interval;
                    if(runningIntervals == null) {
                        runningIntervals = new List<AbstractIntervalAction>();
                    }

                    runningIntervals.Add(interval);
                }
            }

            // The old counts are stopped first so they cannot keep overwriting the text; with
            // doNotCount true no new action is started.
            _actionActivator.Stop();

            if(runningIntervals != null) {
                _actionActivator.Action = new ParallelInterval(runningIntervals);
                _actionActivator.Start();
            }
            
        }

        /// <summary>
        /// Chooses the popup page from the icon count, sets the win, then awaits the controller's
        /// ShowAsyncV3.
        /// </summary>
        private async Task ShowPopup(long winAmount, int doubloonCount)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot119JackpotPopup>(PopupPath);
            popup.SetPage(doubloonCount);
            popup.SetWin(winAmount);
            await _slotPopupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// Reel index i and row j address the stopped entity for icon 28 or 29; positions with no
        /// entity are skipped.
        /// </summary>
        private List<Entity> GetJackpotEntities(List<List<int>> viewReels)
        {
            List<Entity> jackpotEntities = new List<Entity>();
                
            for(int i = 0; i < viewReels.Count; i++) {
                for(int j = 0; j < viewReels[i].Count; j++) {
                    if(viewReels[i][j] == 28 || viewReels[i][j] == 29) {
                        Entity entity = _reelEngine.GetStopedEntity(i, j);

                        if(entity != null) {
                            jackpotEntities.Add(entity);
                        }
                    }
                }
            }
            return jackpotEntities;
        }
        /// <summary>
        /// Returns without holding the awaiter during free spins or when no panel won; otherwise
        /// AddRef holds the runner until Release near the end.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            SpinResponse currentSpinResponse = GameStateMachine.Stop.CurrentResponse;
            if (currentSpinResponse.FreeSpins.Count > 0)
                return;
            ParseProgressiveStates(currentSpinResponse, false);
            UpdateJackpots(true);
            StartJackpotsAnimations(false);

            // Only the first won panel in index order is celebrated.
            var winItem = _jackpotItems.FirstOrDefault(x => x.IsWin);
            
            if (winItem == null || currentSpinResponse == null)
                return;
            
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            
            // Symbol positions come from the holder's first sub view reels, not from the
            // response's ViewReels.
            var viewReels = _responseHolder.SubViewReels[0];

            List<Entity> winEntities = GetJackpotEntities(viewReels);
            string animName = string.Empty;
            // Three or more icons choose grand, two major and one minor.
            if (winItem.IconsAmount >= 3)
            {
                animName = "grand";
            }
            else if (winItem.IconsAmount >= 2)
            {
                animName = "major";
            }
            else if (winItem.IconsAmount >= 1)
            {
                animName = "minor";
            }
            winEntities.ForEach(entity => _reelEngine.StartAnimation(entity, animName));
                                                    
            // Posting default before show restarts the win animation even if it was already in the
            // show state.
            winItem.WinAnimations.ForEach(x => x.PostStateMachineEvent("default"));
            winItem.WinAnimations.ForEach(x => x.PostStateMachineEvent("show"));
        
            PlayWinSound();
            ShowDarkness(true);

            if (winItem.CountingAnimation != null)
            {
                // Stretches the running count so it finishes WinningJackpotCountingTime after the
                // time already elapsed.
                winItem.CountingAnimation.DurationInMilliseconds = (int) winItem.CountingAnimation.ElapsedTime + WinningJackpotCountingTime;
            }
            // The wait covers the longer of the count and the icon animation, plus 500.
            var delay = Math.Max(WinningJackpotCountingTime, GetIconAnimationDuration(animName)) + 500;

            try
            {
                // Cancellation skips the popup, but finally still resumes the state machine and
                // the cleanup below still runs.
                await GameTimer.Wait(delay, null, MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopup(winItem.WinAmount, winItem.IconsAmount);
            }
            catch (TaskCanceledException) { }
            catch (OperationCanceledException) { }
            finally
            {
                GameStateMachine.Resume();
            }
            
            winEntities.ForEach(entity => _reelEngine.StopAnimation(entity, "anim"));
            winItem.WinAnimations.ForEach(x => x.PostStateMachineEvent("default"));

            // PopupIsClosed is sent only for non-scatter spins.
            if (!currentSpinResponse.IsScatter)
            {
                MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
            }
            awaiter.Release();
            ShowDarkness(false);
            // With onSpin false the won panel drops its pool and recounts toward the new value.
            UpdateJackpots(false);
            StartJackpotsAnimations(false);
        
            // The reported win adds the jackpot amount to the spin's own win.
            MachineEnvironment.EventAggregator.SendMessage(new Win(winItem.WinAmount + currentSpinResponse.WinAmount, 0));
        }
    }
}
