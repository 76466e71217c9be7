/*
 * Drives one progressive panel during play and manages its tooltip. Each run copies the
 * progressive state whose id matches this component, awaits the panel update, releases the awaiter
 * and then sends the spin's win. The tooltip opens when the game goes from init to idle or when
 * its button is clicked. It can be dismissed only after its show animation has run, and it closes
 * on a new request or on a tap outside the button. Free spins lock the panel, which blocks both
 * opening and tap closing.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.SkipEvents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot122.Progressive
{
    internal class Slot122ProgressPanelComponent : EnvironmentComponent,
                                                   IRunnerComponent,
                                                   IListener<ProgressiveBonusFinished>, IListener<Triggered>
    {
        /// <summary>
        /// Set through WithId; selects which entry of the spin's progressive states this panel
        /// follows.
        /// </summary>
        private int ProgressId;
        private readonly Slot122ProgressPanel _progressPanel;
        private ControlNode _tooltip;
        private ButtonNode _tooltipActivateBtn;
        /// <summary>
        /// Becomes true only after the show animation's duration has elapsed, so taps during the
        /// animation do not close the tooltip.
        /// </summary>
        private bool _isTooltipActive;
        private bool _isPanelLocked;
        private ActionActivator _actionActivator;

        public Slot122ProgressPanelComponent(Slot122ProgressPanel progressPanel)
        {
            _progressPanel = progressPanel;
        }

        public override void Subscribe()
        {
            GameStateMachine.MakeRequest.Entering += OnMakeRequest;
            GameStateMachine.InitToIdle.Triggered += OnInitToIdle;

            _tooltipActivateBtn = MachineEnvironment.GameScene.FindById<ButtonNode>("progr_tooltip_btn");
            // The click reuses the idle handler, so it obeys the same active and locked checks.
            _tooltipActivateBtn.Clicked += () =>
            {
                OnInitToIdle(null);
            };

            MachineEnvironment.Game.Platform.TouchPanel.Up += TouchPanel_Up;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        private void TouchPanel_Up(Monosyne.Input.Touch touch, Monosyne.Input.Touch touch1)
        {
            if (!_isTooltipActive || _isPanelLocked) return;
            // A touch counts as inside only when it lies strictly between the edges of the
            // button's touchable area, offset by the button's world position. For a button at x
            // 100 with area offset 0 and width 50, x 120 is inside and x 150 is outside.
            var isInputPositionX = _tooltipActivateBtn.TransformModel.WorldTransform.Position.X + _tooltipActivateBtn.TouchableArea.X < touch1.Location.X
                                   && _tooltipActivateBtn.TransformModel.WorldTransform.Position.X + _tooltipActivateBtn.TouchableArea.Width + _tooltipActivateBtn.TouchableArea.X > touch1.Location.X;

            var isInputPositionY = _tooltipActivateBtn.TransformModel.WorldTransform.Position.Y + _tooltipActivateBtn.TouchableArea.Y < touch1.Location.Y
                                   && _tooltipActivateBtn.TransformModel.WorldTransform.Position.Y + _tooltipActivateBtn.TouchableArea.Height + _tooltipActivateBtn.TouchableArea.Y > touch1.Location.Y;
            if (!isInputPositionX || !isInputPositionY)
            {
                _actionActivator?.End();
                OnMakeRequest();
            }
        }

        public override void Initialize()
        {
            _progressPanel.Initialize(ProgressiveState, MachineEnvironment);
            _tooltip = MachineEnvironment.GameScene.FindById<ControlNode>("tooltip");
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);
            var state = _tooltip.StateMachine.FindStateById("show");
            // The wait equals the duration of the tooltip's show state enter action; after it, the
            // tooltip is marked active.
            var timeToShowState = state.EnterAction.DurationInMilliseconds;
            var action = new SequenceInterval(new EmptyIntervalAction(timeToShowState),new FuncIntervalAction(() => { _isTooltipActive = true;},true));

            _actionActivator.Action = action;
        }

        public override void ProcessEnvironment()
        {
            MachineEnvironment.SlotState.StartFreeSpins += PanelLock;
            MachineEnvironment.SlotState.StopFreeSpins += UnlockPanel;
        }

        public Slot122ProgressPanelComponent WithId(int id)
        {
            ProgressId = id;
            return this;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            MachineEnvironment.Game.Platform.TouchPanel.Up -= TouchPanel_Up;
            // These null checks let unsubscribing proceed when the slot state or the state machine
            // is null.
            if (MachineEnvironment.SlotState != null)
            {
                MachineEnvironment.SlotState.StartFreeSpins -= PanelLock;
                MachineEnvironment.SlotState.StopFreeSpins -= UnlockPanel;
            }

            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering -= OnMakeRequest;
                GameStateMachine.InitToIdle.Triggered -= OnInitToIdle;
            }
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // The reference is taken before the first await, so the awaiter stays held until the
            // panel update finishes or is cancelled.
            awaiter.AddRef();

            // Copying the three fields hands the panel a separate object rather than the spin
            // result's own entry.
            var progressiveState = new ProgressiveState
            {
                currentProgress = ProgressiveState.currentProgress,
                coinsPrizePool = ProgressiveState.coinsPrizePool,
                progressiveSize = ProgressiveState.progressiveSize
            };

            try
            {
                await _progressPanel.UpdateProgressAsync(SpinResult, progressiveState);
            }
            catch (OperationCanceledException) { }

            awaiter.Release();

            MachineEnvironment.EventAggregator.SendMessageAsync(new Win(SpinResult.winAmount, SpinResult.freeSpinsAmount));
        }

        public void Handle(ProgressiveBonusFinished message)
        {
            // First throws InvalidOperationException if the response has no state with this id.
            var state = message.StartGame.SpinResponse.GetProgressiveStates().First(x => x.id == ProgressId);
            _progressPanel.Reset(state.progressiveSize);
            _progressPanel.View.InitProgress(state.currentProgress, state.progressiveSize, state.coinsPrizePool);
        }

        public void Handle(Triggered message)
        {
            _progressPanel.SkipAnimation();
        }

        private void OnMakeRequest()
        {
            // Before the tooltip becomes active, nothing is hidden, so a request during the show
            // animation leaves the tooltip showing.
            if (_isTooltipActive)
            {
                _isTooltipActive = false;
                _tooltip.PostStateMachineEvent("default");
            }
        }

        protected virtual void OnInitToIdle(Event @event)
        {
            // Nothing happens while the tooltip is already active or while free spins keep the
            // panel locked.
            if (!_isTooltipActive && !_isPanelLocked)
            {
                _actionActivator.Start();
                _tooltip.PostStateMachineEvent("show");
            }

        }

        void UnlockPanel(SpinResponse spinResponse)
        {
            _isPanelLocked = false;
            _progressPanel.SetLock(_isPanelLocked);
        }

        void PanelLock(SpinResponse spinResponse)
        {
            _isPanelLocked = true;
            _progressPanel.SetLock(_isPanelLocked);
        }

        protected virtual ProgressiveState ProgressiveState
        {
            // Read afresh from the current spin result on every access; First throws if no entry
            // has ProgressId.
            get { return SpinResult.progressiveStates.First(x => x.id == ProgressId); }
        }
    }
}
