/*
 * Starts the wheel-of-fortune bonus when the scatter state is entered on a spin that carries this
 * bonus's minigame id outside free spins. It initializes and shows the bonus and hides the lady
 * symbol on reel 2 while the wheel runs. It then runs the bonus and restores the lady with a
 * collapse animation. Animation lengths for each of the three rows are read once in Initialize. A
 * positive progressive prize is paid and the state machine resumed here; otherwise the base class
 * handles the result.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.SlotCommon.Slot117;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Ext;
using ReelsEngine.Entities;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot117
{
    class Slot117ScatterSelectorComponent : FreeSpinsOrMinigameScatterComponent
    {
        private const int WIN_ANIM_DELAY = 700;
        private const int ACTIVE_SLOT_DELAY = 1000;
        private const int SHOW_WHEEL_OF_FORTUNE_DELAY = 200;

        private System.Threading.CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Indexed by the lady's row, 0 to 2. The values are read from the wild{i} and collapse_{i}
        /// icon actions.
        /// </summary>
        private int[] _wildDuration = new int[3];
        private int[] _collapseDuration = new int[3];

        public Slot117ScatterSelectorComponent(ISlotBonus scatterBonus) : base(scatterBonus) {
           
        }

        public override void Initialize() {
            base.Initialize();
            var actions = MachineEnvironment.IconModel.Icon(1).GetActions();
            for (var i = 0; i < 3; ++i) {
                _wildDuration[i] = (int)actions[$"wild{i}"].DurationInMilliseconds;
                _collapseDuration[i] = (int)actions[$"collapse_{i}"].DurationInMilliseconds;
            }
            _cancellationTokenSource = MachineEnvironment.CancellationTokenSource;
        }

        /// <summary>
        /// This is async void. Any OperationCanceledException, including one raised for a null
        /// server response, ends the sequence silently; other exceptions are not caught here.
        /// </summary>
        protected override async void ScatterOnEntered() {
            try {
                if (_scatterBonus.BonusIds.Contains(SpinResult.minigameId) && SpinResult.freeSpinModeId == -1) {
                    MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

                    var bonus = (Slot117ScatterBonus) _scatterBonus;

                    // Arguments are evaluated left to right, so Init runs up to its first await
                    // and assigns TaskCompletionSource before its Task is read here.
                    await Task.WhenAll(
                        bonus.Init(MachineEnvironment.BetManager, MachineEnvironment.SlotScene.GetTransformModel().Scale),
                        bonus.TaskCompletionSource.Task
                    );

                    // A row index of -1 means there is no lady symbol on reel 2, so every lady
                    // step is skipped.
                    Entity lady = null;
                    int ladyLineIndex = GetLadyRowIndex();
                    if (ladyLineIndex >= 0) {
                        lady = GetEntity(2, ladyLineIndex);
                        MachineEnvironment.ReelEngine.StartAnimation(lady, "default");
                        MachineEnvironment.ReelEngine.StartAnimation(lady, $"wild{ladyLineIndex}");
                        // The wild animation for that row plays to its end before the popup opens.
                        await GameTimer.Wait(_wildDuration[ladyLineIndex], token: _cancellationTokenSource.Token);
                    }
                    var taskCompletionSource = new TaskCompletionSource<bool>();
                    await Task.WhenAll(
                        bonus.Show(taskCompletionSource, _cancellationTokenSource),                        
                        taskCompletionSource.Task
                    );
                    await GameTimer.Wait(SHOW_WHEEL_OF_FORTUNE_DELAY, token: _cancellationTokenSource.Token);
                    if (ladyLineIndex >= 0) {
                        // The lady is hidden while the wheel runs and shown again with its
                        // collapse animation after Run returns.
                        MachineEnvironment.ReelEngine.SetVisible(lady, false);
                        await GameTimer.Wait(ACTIVE_SLOT_DELAY, token: _cancellationTokenSource.Token);
                    }
                    var result = await _scatterBonus.Run(this.SpinResult);
                    if (ladyLineIndex >= 0) {
                        MachineEnvironment.ReelEngine.SetVisible(lady, true);
                        MachineEnvironment.ReelEngine.StartAnimation(lady, $"collapse_{ladyLineIndex}");
                        await GameTimer.Wait(_collapseDuration[ladyLineIndex], token: _cancellationTokenSource.Token);
                        await GameTimer.Wait(WIN_ANIM_DELAY, token: _cancellationTokenSource.Token);
                    }
                    MachineEnvironment.ReelEngine.StopAllAnimations();
                    ProcessResult(result);
                }
            } catch(OperationCanceledException) {

            }

        }

        protected override void ProcessResult(ProgressBonusResult result) {
            if(result.ProgressivePrize > 0) {
                var stop = GameStateMachine.Scatter.CurrentResponse;
                // The reported win is the prize plus the scatter response's WinAmount; for
                // example, 5000 + 1200 = 6200.
                MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win((long)result.ProgressivePrize + stop.WinAmount, 0));
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.BonusFinished>();
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
                GameStateMachine.Resume();
            } else {
                base.ProcessResult(result);
            }
        }

        private int GetLadyRowIndex() {
            var stop = GameStateMachine.Stop.CurrentResponse;
            // Only reel index 2 is searched. The first row whose icon is in WOF_LADY_INDEXES is
            // returned, and -1 when none match.
            var viewReels = stop.ViewReels[2];
            for(var i = 0; i < viewReels.Count; ++i) {
                if (Slot117Constants.WOF_LADY_INDEXES.Contains(viewReels[i])) {
                    return i;
                }
            }
            return -1;
        }

        private Entity GetEntity(int reel, int line) {
            return MachineEnvironment.ReelEngine.GetStopedEntity(reel, line);
        }
    }
}
