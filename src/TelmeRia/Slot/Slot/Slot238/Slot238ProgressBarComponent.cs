/*
 * Drives the slot's progress bar from the server's progressive states. On slot start it locks or
 * unlocks the bar by the current bet, then redraws the saved progress without animation. Each spin
 * run, and each end of free spins, fills the cells between the last shown progress and the new
 * value and plays checkpoint animations at half and full size. _previousProgress carries the last
 * shown value between calls. Bet changes re-run the lock check, and the switcher node's
 * "updateTxtProgress" event refreshes the counter text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using XLog;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238ProgressBarComponent : EnvironmentComponent, IRunnerComponent, IListener<BetChanged>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot238ProgressBarComponent), null);
        private AbstractNode _progressBar;
        private ActionLauncher _actionLauncher;
        private ControlNode _animationSwitcher;
        private int _previousProgress;
        private long _betForProgressValue;

        /// <summary>
        /// True once the bet manager's feature value reaches the bet taken in Initialize from the
        /// last denomination feature entry; SwitchProgressBarState uses it to pick "restore" or
        /// "locked".
        /// </summary>
        public bool IsFeatureActive => MachineEnvironment.BetManager.FeatureValue >= _betForProgressValue;

        public override void Initialize()
        {
            base.Initialize();
            _progressBar = MachineEnvironment.SlotScene.FindById<AbstractNode>("progress_bar");
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
            _animationSwitcher = _progressBar.FindById<ControlNode>("progressBarStates");
            // The counter text is refreshed when the switcher's animation raises
            // "updateTxtProgress", so during live spins it changes in step with the animation
            // rather than when the response arrives.
            _animationSwitcher.EventFilters.Add(
                new EventFilterByEventName(
                    "updateTxtProgress", 
                    UpdateProgressCounter
                )
            );
            var denominationFeature = StartGameResponse.GetDenominationFeature();
            // Only the last entry of the denomination feature sets the threshold bet.
            _betForProgressValue = MachineEnvironment.BetManager.GetBetValue(denominationFeature.Last());
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.EndOfFreeSpins.Entered += OnEndOfFreeSpinsEntered;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                // Unsubscribe can run with no state machine set; in that case only the event
                // aggregator listener is removed.
                GameStateMachine.EndOfFreeSpins.Entered -= OnEndOfFreeSpinsEntered;
            }
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void OnEndOfFreeSpinsEntered()
        {
            // The task is started but not awaited, so the handler returns at once.
            UpdateProgressPanel(false).GetAwaiter();
        }

        public override void OnSlotStarted()
        {
            // The lock state is posted first; the restore pass then marks every cell up to the
            // saved progress as "completed" and writes the counter.
            SwitchProgressBarState();
            UpdateProgressPanel(true).GetAwaiter();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // A non-scatter spin whose previous response still held free spins leaves the bar
            // untouched, and the awaiter is never referenced.
            if (!CurrentResponse.IsScatter && PreviousResponse.FreeSpins.Count > 0)
            {
                return;
            }

            // AddRef before the async work keeps the runner waiting until Release, which runs only
            // after the panel animations finish.
            awaiter.AddRef();
            // Average bet times line count, for example 5 × 40 = 200, is sent as a long.
            var averageBetCeiled = CurrentResponse.GetAverageBet() * CurrentResponse.LinesCount;
            MachineEnvironment.EventAggregator.SendMessageAsync(new Slot238SetAverageBetEvent((long) averageBetCeiled));

            await UpdateProgressPanel();
            awaiter.Release();
        }
        
        private async Task UpdateProgressPanel(bool isRestore = false)
        {
            // Only the first progressive state drives the bar and the checkpoints.
            var progressiveStates = CurrentResponse.ProgressiveStates as IList<ProgressiveState>;
            if (progressiveStates == null || progressiveStates.Count == 0)
            {
                Log.Error("Server Error: Progressive state == 0 or null");
                return;
            }

            var currentProgress = progressiveStates.First().currentProgress;
            var progressiveSize = progressiveStates.First().progressiveSize;

            // Restore and reset-to-zero write the counter directly; otherwise the text waits for
            // the "updateTxtProgress" animation event.
            if (isRestore || currentProgress == 0)
            {
                UpdateProgressCounter();
            }

            // _previousProgress is only advanced after the checkpoint animation has been awaited.
            if (currentProgress == _previousProgress)
            {
                return;
            }
            
            UpdateProgressBar(currentProgress, isRestore);
            await RunCheckPointsAnimation(currentProgress, progressiveSize, isRestore);
            _previousProgress = currentProgress;
        }

        private void UpdateProgressBar(int currentProgress, bool isRestore)
        {
            if (currentProgress == 0)
            {
                // Zero progress means the bar was reset, so the nodes matched by the
                // "progress_{0}" pattern go back to "default".
                _progressBar.FindAllByPattern<AbstractNode>("progress_{0}", 0)
                    .ForEach(i => i.PostStateMachineEventAsync("default"));
            }
            else
            {
                var nodesToUpdate = new List<AbstractNode>();
                // The cells from _previousProgress up to currentProgress - 1 are updated. For
                // example, with previous 3 and current 5, progress_3 and progress_4 change. On
                // restore _previousProgress is still 0, so every cell up to the current value is
                // filled.
                for (var i = _previousProgress; i < currentProgress; i++)
                {
                    nodesToUpdate.Add(_progressBar.FindById(string.Format("progress_{0}", i)));
                }
                // Restore shows the cells as "completed" with no animation; a live spin plays
                // "anim".
                nodesToUpdate.ForEach(i => i.PostStateMachineEventAsync(
                    isRestore ? "completed" : "anim"
                ));
            }
        }

        private void UpdateProgressCounter()
        {
            var progressiveStates = CurrentResponse.ProgressiveStates as IList<ProgressiveState>;
            // This uses the last state, while UpdateProgressPanel uses the first; the two agree
            // when the list holds a single entry.
            var progressiveState = progressiveStates?.Last();
            _progressBar.FindById<AbstractNode>("txt_progress")
                .FindById<AbstractTextRendererNode>("txt").TextRenderer.Text =
                $"{progressiveState.currentProgress}/{progressiveState.progressiveSize}";
        }

        private async Task RunCheckPointsAnimation(int currentProgress, int progressiveSize, bool isRestore)
        {
            if (currentProgress == 0)
            {
                await _animationSwitcher.PostStateMachineEventAsync("default");
                return;
            }

            // Integer division: a size of 15 puts the half checkpoint at 7.
            var halfOfProgressiveSize = progressiveSize / 2;
            if (isRestore)
            {
                // On restore the checkpoint containers are set directly, without the switcher
                // animation.
                RestoreCheckpoints(currentProgress, progressiveSize, halfOfProgressiveSize);
                return;
            }

            // Only scatter spins play a checkpoint animation.
            if (!CurrentResponse.IsScatter)
            {
                return;
            }

            if (currentProgress != halfOfProgressiveSize && currentProgress != progressiveSize)
            {
                return;
            }

            // For size 20, progress 10 posts "state_0" and progress 20 posts "state_1"; any other
            // value returned above.
            await _animationSwitcher.PostStateMachineEventAsync(
                currentProgress == halfOfProgressiveSize
                    ? "state_0"
                    : "state_1");
        }

        private void RestoreCheckpoints(int currentProgress, int progressiveSize, int halfOfProgressiveSize)
        {
            // Progress at or past the half marks "super_cont" completed, while "ultra_cont" needs
            // exactly the full size.
            if (currentProgress >= halfOfProgressiveSize)
            {
                _progressBar.FindById<AbstractNode>("super_cont")
                    .PostStateMachineEventAsync("completed");
            }

            if (currentProgress == progressiveSize)
            {
                _progressBar.FindById<AbstractNode>("ultra_cont")
                    .PostStateMachineEventAsync("completed");
            }
        }

        public void Handle(BetChanged message)
        {
            SwitchProgressBarState();
        }

        private void SwitchProgressBarState()
        {
            _animationSwitcher.PostStateMachineEventAsync(IsFeatureActive
                ? "restore"
                : "locked");
        }

        public override void Dispose()
        {
            _actionLauncher?.Dispose();
            base.Dispose();
        }
    }
}
