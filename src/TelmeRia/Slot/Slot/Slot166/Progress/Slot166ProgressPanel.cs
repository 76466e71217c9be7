/*
 * Tracks a looping progress bar for a slot machine. Each spin's total is reduced modulo the lap
 * size, the view animates to the new value, and completed laps or special checkpoints raise events
 * on the event aggregator. Initialize must run first, because it creates the calculator and
 * captures the aggregator that every later call uses. UpdateProgressAsync decides the bonus,
 * minigame and coin outcomes; when any of them holds, it awaits ProcessWinAsync, whose event
 * completes before a coin win is credited. OpenMapAsync and the view's map request both build
 * popups from the last passed checkpoint and the active boosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Minigame.Extensions;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Components.ProgressPanel.IconsFinders;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.SlotCommon.Slot166;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot166.Progress
{
    internal class Slot166ProgressPanel : ProgressPanel<Slot166ProgressPanelView>
    {
        private readonly IProgressIconsFinder _progressIconsFinder;
        private readonly Slot166BoostComponent _boostHelper;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Created in Initialize from the progressive state; it turns stored progress into bar
        /// positions and checkpoint indices.
        /// </summary>
        private Slot166ProgressCalculator _calculator;

        protected override bool IsNeedSkipNextIcon => false;

        public Slot166ProgressPanel(Slot166ProgressPanelView view, IProgressIconsFinder progressIconsFinder,
            Slot166BoostComponent boostHelper) : base(view, new List<int>())
        {
            _progressIconsFinder = progressIconsFinder;
            _boostHelper = boostHelper;
        }

        /// <summary>
        /// The calculator is built before the view is seeded with relative progress and next size,
        /// and the map handler is attached last; Deinitialize removes it.
        /// </summary>
        public override void Initialize(ProgressiveState progressiveState, MachineEnvironment machineEnvironment)
        {
            _progressIconsFinder.Initialize(machineEnvironment);
            _eventAggregator = machineEnvironment.EventAggregator;
            _calculator = new Slot166ProgressCalculator(progressiveState);
            Current = progressiveState.currentProgress;
            var progressParameters = new ProgressPanelViewParameters(machineEnvironment);
            _view.Initialize(progressParameters);
            _view.InitProgress(_calculator.GetRelativeProgress(Current), _calculator.GetNextProgressiveSize(Current));
            _view.OpenMapRequested += OnOpenMapRequestedManual;
        }

        public void Deinitialize()
        {
            _view.OpenMapRequested -= OnOpenMapRequestedManual;
            _view.Deinitialize();
        }

        public override async Task<ProgressResult> UpdateProgressAsync(SpinResult spinResult,
            ProgressiveState progressiveState)
        {
            var progressResult = new ProgressResult();
            var icons = _progressIconsFinder.FindIcons(progressiveState).ToList();
            // Progress within the current lap; a size of 10 and a total of 13 gives 3.
            int progress = progressiveState.currentProgress % progressiveState.progressiveSize;
            // Current equals the lap size only after an earlier spin completed a lap, so that
            // spin's leftover progress is handled in the else branch.
            if (Current != progressiveState.progressiveSize)
            {
                // Falling below the stored value means the total wrapped past a lap end: Current 8
                // with progress 3 flags a bonus and pins Current at 10, so the bar fills
                // completely.
                if (Current > progress)
                {
                    progressResult.IsBonus = true;
                    if (IsNeedSkipNextIcon)
                    {
                        icons = icons.Skip(progress).ToList();
                    }

                    Current = progressiveState.progressiveSize; 
                }
                else
                {
                    Current = progress;
                }
            }
            else
            {
                // Continuing the example, a following total of 15 keeps only the first 5 icons and
                // restarts the bar at 5.
                icons = icons.Take(progress).ToList();
                Current = progress;
            }

            // Minigame and coin outcomes are checked only when no lap was completed, so a bonus
            // spin never credits coins.
            if (!progressResult.IsBonus)
            {
                progressResult.IsMinigame = Slot166Helper.IsMinigameProgressiveState(progressiveState);
                progressResult.IsCoins = IsCoins(progressiveState);
            }

            int relativeCurrent = _calculator.GetRelativeProgress(Current);
            int startValueProgress;
            int endValueProgress;
            // When a popup will open, both values come from the current size, so the bar does not
            // move toward the next size.
            if (IsOpenPopup(progressResult))
            {
                startValueProgress = _calculator.GetCurrentProgressiveSize(Current);
                endValueProgress = startValueProgress;
            }
            else
            {
                startValueProgress = relativeCurrent;
                endValueProgress = _calculator.GetNextProgressiveSize(Current);
            }

            await _view.IncrementProgress(startValueProgress, endValueProgress, progressiveState.coinsPrizePool, icons);
            if (IsOpenPopup(progressResult))
            {
                await ProcessWinAsync(progressiveState, progressResult);
            }

            return progressResult;
        }
        
        private async Task ProcessWinAsync(ProgressiveState progressiveState, ProgressResult result)
        {
            // Falls back to index 0 when no checkpoint has been passed, whereas the map popups use
            // -1.
            var checkpointIndex = _calculator.GetPassedCheckpointIndex(Current) ?? 0;
            var winEvent = new Slot166IncrementStepEvent(checkpointIndex, _boostHelper.ActiveBoosts);
            if (result.IsCoins)
            {
                winEvent.FeaturedType = FeaturedType.BOOSTER;
                var checkpoint = GetCoinsCheckpoint(progressiveState);
                // The win is the average bet times the checkpoint value, truncated; 1000 and 2.5
                // give 2500.
                long winAmount = (long)(checkpoint.averageBet * checkpoint.ValueAsDouble());
                winEvent.WinAmount = winAmount;
            }

            _eventAggregator.SendMessage(winEvent);
            // The balance update waits for the event's task and reads WinAmount only after it
            // completes.
            await winEvent.Task;
            
            if (result.IsCoins)
            {
                _eventAggregator.SendMessage(new SlotEvents.UpdateUserBalance(winEvent.WinAmount, 0));
            }
        }

        public override void Reset(int size)
        {
            _view.InitProgress(_calculator.GetRelativeProgress(Current), _calculator.GetNextProgressiveSize(Current));
        }

        private void OnOpenMapRequestedManual()
        {
            var passCheckpointIndex = _calculator.GetPassedCheckpointIndex(Current) ?? -1;
            var eventOpenPopup = new Slot166DisplayEvent(passCheckpointIndex, _boostHelper.ActiveBoosts);
            _eventAggregator.SendMessage(eventOpenPopup);
        }
        public async Task OpenMapAsync(ProgressBonusResult result)
        {
            var passCheckpointIndex = _calculator.GetPassedCheckpointIndex(Current) ?? -1;
            var eventOpenPopup =
                new Slot166ShowWinEvent(passCheckpointIndex, _boostHelper.ActiveBoosts, result.Boost);
            _eventAggregator.SendMessage(eventOpenPopup);
            await eventOpenPopup.Task;
            
            // A boost is stored only if the popup handler set one.
            if (eventOpenPopup.CurrentBoost != null)
            {
                _boostHelper.AddBoost(eventOpenPopup.CurrentBoost);
            }
        }
        
        private bool IsCoins(ProgressiveState progressiveState)
        {
            // Null checkpoints count as no coin prize.
            return progressiveState.checkpoints !=
                   null && progressiveState.checkpoints.Any(x => x.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE");
        }
        
        private ProgressiveCheckpoint GetCoinsCheckpoint(ProgressiveState progressiveState)
        {
            // Throws if no matching checkpoint exists; it is called only after IsCoins returned
            // true.
            return progressiveState.checkpoints!.First(x => x.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE");
        }
        
        private bool IsOpenPopup(ProgressResult result) => result.IsCoins || result.IsMinigame || result.IsBonus;
    }
}
