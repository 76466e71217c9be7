/*
 * Extends the respin counter panel so it shows on game restore or when a respin round starts,
 * animates the counter after each respin spin stops, and hides after the last respin. It hooks the
 * InitGame and Stop states of the game state machine and listens for respin Start messages through
 * the event aggregator; Unsubscribe removes the same hooks. The ActionLauncher made in Initialize
 * runs the update animations, so Initialize has to run before any spin stops, and Deinitialize
 * disposes it.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;
using IState = TelmeRia.Core.BaseGame.GameStateMachine.States.IState<TelmeRia.Core.ReelNetAPI.SpinResponse>;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199ReSpinCounterPanelComponent : RespinCounterPanelComponent, IListener<RespinEvents.Start>
    {
        private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;

        /// <summary>
        /// Tied to the game's frame pulse and cancellation token source; it stays null until
        /// Initialize, hence the null-conditional dispose.
        /// </summary>
        private ActionLauncher _actionLauncher;

        public Slot199ReSpinCounterPanelComponent(IRespinCounterNameConvention nameConvention,
            ReSpinsActivityEngineDetector reSpinsActivityEngineDetector)
            : base(nameConvention)
        {
            _reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
        }

        public override void Deinitialize()
        {
            _actionLauncher?.Dispose();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnRestoreGame;
            GameStateMachine.Stop.ParamedEntered += OnRequestEntered;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            // Only the state machine hooks need the null guard; the aggregator listener is removed
            // in any case.
            if (GameStateMachine != null)
            {
                GameStateMachine.Stop.ParamedEntered -= OnRequestEntered;
                GameStateMachine.InitGame.Entered -= OnRestoreGame;
            }
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void OnRestoreGame()
        {
            // Unhooks itself first, so only the first InitGame entry restores the panel.
            GameStateMachine.InitGame.Entered -= OnRestoreGame;
            // A restored game with no respins left keeps the panel hidden.
            if (CurrentResponse.ReSpinCount == 0)
            {
                return;
            }
            Show(CurrentResponse.ReSpinCount);
        }

        public void Handle(RespinEvents.Start message)
        {
            Show(CurrentResponse.ReSpinCount);
        }

        /// <summary>
        /// As an event handler with an async body, the Stop state does not wait for the counter
        /// animation to finish.
        /// </summary>
        private async void OnRequestEntered(SpinResponse current, SpinResponse previousResponse)
        {
            // Spins that the detector does not mark as respins leave the counter untouched.
            if (!_reSpinsActivityEngineDetector.IsActive(current.ViewReels, current, previousResponse))
            {
                return;
            }

            await UpdateCounter(current.ReSpinCount);
            
            // The check runs after the counter animation, so the last count is shown before the
            // panel hides; it reads the stored CurrentResponse and PreviousResponse rather than
            // the handler's arguments.
            if (_reSpinsActivityEngineDetector.IsLastReSpin(CurrentResponse, PreviousResponse))
            {
                Hide();
            }
        }
        
        private async Task UpdateCounter(int reSpinCount)
        {
            // Matching counts skip the animation: with 3 shown and 3 in the response nothing runs.
            if (RespinCount == reSpinCount)
            {
                return;
            }
            AbstractIntervalAction manualUpdate = GetManualUpdateAction(CurrentResponse.ReSpinCount);
            // Without a panel, the "update_anim" step becomes an empty action.
            AbstractIntervalAction actionPostAndWait = Panel?.PostStateMachineEventAndWait("update_anim") ??
                                         new EmptyIntervalAction();
            // The task completes when the longer of the two parallel actions ends.
            await _actionLauncher.StartActionAsync(new ParallelInterval(new []{manualUpdate, actionPostAndWait}));
        }
    }
}
