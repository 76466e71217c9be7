/*
 * Links slot game events to the Slot184 progress panel for the current game stage. WithId supplies
 * the progressive state ids for each stage. Initialize and Run resolve those ids against the spin
 * result's states for SpinResult.gameStage. Run hands detached copies to the panel, waits for it,
 * then sends the win. The handlers reset the panel after a progressive bonus, forward skip
 * requests and switch the background when a new request starts.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Events;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using SkipEvents = TelmeRia.Slot.Events.SkipEvents;
// ReSharper disable CheckNamespace

#pragma warning disable 67

namespace TelmeRia.Slot.Slot.Slot184.Progressive
{
    internal class Slot184ProgressPanelComponent : ProgressPanelComponent<Slot184ProgressPanel>,
        IListener<SlotEvents.ProgressiveBonusFinished>, IListener<SkipEvents.Triggered>
    {
        private readonly IProgressPanelView _panelView;
        private bool _isPanelLocked;
        /// <summary>
        /// The outer index is the game stage and the inner list holds that stage's progressive
        /// state ids. It stays empty until WithId runs, so indexing it earlier throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<List<int>> _progressIds = new List<List<int>>();

        protected override ProgressiveState ProgressiveState { get; }

        /// <summary>
        /// Keeps the order of the stage's ids. An id with no matching state gives a null entry,
        /// because List.Find returns null here; the entry is not dropped.
        /// </summary>
        protected virtual List<ProgressiveState> ProgressiveStates =>
            _progressIds[SpinResult.gameStage]
                .Select(t => SpinResult.progressiveStates.Find(x => x.id == t)).ToList();
        
        public Slot184ProgressPanelComponent(Slot184ProgressPanel progressPanel, IProgressPanelView view)
            : base(progressPanel, new NullSlotBonus())
        {
            _panelView = view;
        }

        /// <summary>
        /// A fluent setter chained after construction; it must run before Initialize, Run or a
        /// bonus-finished message.
        /// </summary>
        public Slot184ProgressPanelComponent WithId(List<List<int>> ids)
        {
            _progressIds = ids;
            return this;
        }

        public override void Subscribe()
        {
            GameStateMachine.MakeRequest.Entering += OnMakeRequestEntering;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            if (this.GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= OnMakeRequestEntering;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            _progressPanel.Initialize(ProgressiveStates, MachineEnvironment, SpinResult);
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            // The awaiter stays held until the panel run ends. A cancellation is swallowed, so
            // Release and the win message still follow.
            awaiter.AddRef();
            // Copies only progress, prize pool and size, so the panel animation works on values
            // detached from the states held by the spin result; a missing state copies as zeros,
            // so every counter keeps its position.
            var progressiveStates = ProgressiveStates
                .Select(t => new ProgressiveState
                    {currentProgress = t?.currentProgress ?? 0, coinsPrizePool = t?.coinsPrizePool ?? 0, progressiveSize = t?.progressiveSize ?? 0})
                .ToList();

            try
            {
                await _progressPanel.Run(SpinResult, progressiveStates);
            }
            catch (System.OperationCanceledException)
            {
            }

            awaiter.Release();
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(SpinResult.winAmount,
                SpinResult.freeSpinsAmount));
        }

        public void Handle(SlotEvents.ProgressiveBonusFinished message)
        {
            // Always reads the stage 0 ids and takes the first matching state from the start-game
            // response. It then resets the panel and the view from that state's size, progress and
            // prize pool.
            var state = message.StartGame.SpinResponse.GetProgressiveStates()
                .FirstOrDefault(x => _progressIds[0].Contains(x.id));
            _progressPanel.Reset(state.progressiveSize);
            _panelView.InitProgress(state.currentProgress, state.progressiveSize, state.coinsPrizePool);
        }

        public void Handle(SkipEvents.Triggered message)
        {
            _progressPanel.SkipAnimation();
        }

        private void OnMakeRequestEntering()
        {
            // Switches the background, at the start of each request, to the stage recorded in the
            // current spin result.
            _progressPanel.ChangeBackground(SpinResult.gameStage);
        }

        public override void OnSlotStarted()
        {
        }
    }
}
