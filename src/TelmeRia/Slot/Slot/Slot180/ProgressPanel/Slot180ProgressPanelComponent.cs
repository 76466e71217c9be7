/*
 * Connects the Slot180 progress panel and bonus to the spin flow and to random-feature triggers.
 * The current progressive is the spin result's first running state whose id is not 16, and the
 * detector turns its id into the panel's quest type. A full panel, or a progress bonus restored at
 * slot start, runs the bonus popup and reports its win. It then fetches a fresh game state and
 * resets the panel from it. Panel progression runs only from Handle, after a triggered random
 * feature, and not through Run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Slot.Slot166;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot180.ProgressPanel
{
    internal class Slot180ProgressPanelComponent : ProgressPanelComponent<Slot180ProgressPanel, Slot180ProgressBonus>, Slots.Common.IListener<RandomFeatureEvents.FeatureTriggered<IRandomFeatureItem>>
    {
        private const int PopupCloseDelay = 1000;
        private readonly Slot180ProgressivePanelStateDetector _stateDetector;
        /// <summary>
        /// Evaluated on each access; First throws when no state matches.
        /// </summary>
        protected override ProgressiveState ProgressiveState => GetProgressiveState(SpinResult);

        public Slot180ProgressPanelComponent(Slot180ProgressivePanelStateDetector stateDetector, Slot180ProgressPanel panel, Slot180ProgressBonus progressBonus) : base(panel, progressBonus)
        {
            _stateDetector = stateDetector;
        }

        public override void Initialize()
        {
            base.Initialize();
            _progressPanel.SetQuestType((RandomFeatureType)_stateDetector.DetectState(ProgressiveState.id));
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// Only a restored bonus is handled here. The state machine is resumed after it, also when
        /// it was cancelled; other exceptions leave this async void method.
        /// </summary>
        public override async void OnSlotStarted()
        {
            if (!IsRestoreProgressBonus)
            {
                return;
            }

            try
            {
                await RunBonusAsync(SpinResult.averageBet);
            }
            catch (OperationCanceledException)
            {
            }

            GameStateMachine.Resume();
        }

        /// <summary>
        /// Left empty so the base progression runs only from Handle.
        /// </summary>
        public override void Run(Awaiter<bool> awaiter) { }

        protected override async Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
        {
            if (progressResult.IsBonus)
            {
                await RunBonusAsync(Slot166Helper.GetAverageBet(SpinResult));
            }
        }

        /// <summary>
        /// Empty because RunBonusAsync sends its own Win message.
        /// </summary>
        protected override void SendWinMessage() { }

        private async Task RunBonusAsync(double averageBet)
        {
            MachineEnvironment.Footer.ResetWin();
            var result = await _progressBonus.Run(averageBet);
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(result.Win, 0d));
            ProcessBonusResult(result);
            // The state request starts before the popup closes. The finish popup waits for both
            // the response and at least PopupCloseDelay (1000 ms).
            var responseTask = SendStartGameRequestAsync();
            await Task.WhenAll(responseTask, Task.Delay(PopupCloseDelay));
            await _progressBonus.ShowFinishPopupAsync();
            // Result is null when the state request failed or was cancelled; the progress is then
            // left as it is.
            if (responseTask.Result != null)
            {
                ResetProgress(GetProgressiveState(responseTask.Result.lastSpinResult));
            }
        }

        protected override void ProcessBonusResult(ProgressBonusResult result)
        {
            CurrentResponse.WinAmount = result.Win;
        }

        private async Task<StartGameResponse> SendStartGameRequestAsync()
        {
            StartGameResponse response = null;
            var requestFacade = MachineEnvironment.SlotRequestFacade;
            var service = MachineEnvironment.GameService;
            var info = MachineEnvironment.GameInfo;
            try
            {
                using (var ts = new System.Threading.CancellationTokenSource())
                {
                    // The token source is never cancelled, so the call repeats until StateAsync
                    // succeeds; any exception ends in a null result.
                    response = await requestFacade.CallAndRepeatWhileFails(async () => await service.StateAsync(info.gameSubTypeId), ts.Token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }

            return response;
        }

        public async void Handle(RandomFeatureEvents.FeatureTriggered<IRandomFeatureItem> message)
        {
            // Random-type features finish triggering before the trigger info is stored and the
            // base progression runs with the same awaiter.
            await ConditionalTriggerAsync(message.FeatureInfo, message.Awaiter);
            _progressPanel.SetLastTriggeredFeatureInfo(message.FeatureInfo);
            base.Run(message.Awaiter);
        }

        private ProgressiveState GetProgressiveState(SpinResult spinResult)
        {
            return spinResult.progressiveStates.First(i => !i.stopped && i.id != 16);
        }

        private void ResetProgress(ProgressiveState state)
        {
            _progressPanel.SetQuestType((RandomFeatureType)_stateDetector.DetectState(state.id));
            // Reset sets the panel size from the new state and brings Current back to 0.
            _progressPanel.Reset(state.progressiveSize);
        }

        private Task ConditionalTriggerAsync(RandomFeatureTriggerInfo<IRandomFeatureItem> info, Awaiter<bool> awaiter)
        {
            if (info.Feature.FeatureType == RandomFeatureType.Random)
            {
                // An extra reference holds the shared awaiter open until the trigger task ends.
                // ContinueWith releases it whether the task succeeded, faulted or was cancelled.
                awaiter.AddRef();
                return info.TriggerAsync().ContinueWith(t => { awaiter.Release(); });
            }

            // Other feature types complete at once.
            return Task.FromResult(0);
        }
    }
}
