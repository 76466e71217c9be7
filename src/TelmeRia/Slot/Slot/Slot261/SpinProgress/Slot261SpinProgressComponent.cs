/*
 * Hooks the spin progress feature into the game's state machine and event flow, and passes the
 * work to the progress facade. Subscribe attaches handlers to the "MakeRequest" state's exit, the
 * "InitGame" state's entry and BetChanged messages, and Unsubscribe detaches them in reverse
 * order. On the first InitGame entry it reads the "IsSpinProgressActive" condition once to enable
 * or dim the feature. When the feature is enabled, that entry also refreshes the model and applies
 * the current bet state. Run is the runner step: it awaits the facade's state update only while
 * the condition holds.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Monosyne.Fsm;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressComponent : SlotComponent, IRunnerComponent, IListener<BetChanged>
    {
        private readonly Slot261ProgressFacade _progressFacade;
        private readonly IEventAggregator _eventAggregator;
        private readonly BaseState _makeRequest;
        private readonly BaseState _initGame;
        private readonly ICondition _isSpinProgressActive;

        public Slot261SpinProgressComponent(Slot261ProgressFacade progressFacade, IEventAggregator eventAggregator, IGameStateMachine stm, IConditionProvider conditionProvider)
        {
            _progressFacade = progressFacade;
            _eventAggregator = eventAggregator;
            _makeRequest = stm.GetState<BaseState>("MakeRequest");
            _initGame = stm.GetState<BaseState>("InitGame");
            _isSpinProgressActive = conditionProvider.GetCondition<ICondition>("IsSpinProgressActive");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
            
            _makeRequest.Exited += UpdateModel;
            _initGame.Entered += InitializeProgress;
        }

        public override void Unsubscribe()
        {
            _makeRequest.Exited -= UpdateModel;
            _initGame.Entered -= InitializeProgress;
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void InitializeProgress()
        {
            // The handler detaches itself, so initialization runs only on the first InitGame
            // entry; the later -= in Unsubscribe does nothing when the handler is already gone.
            _initGame.Entered -= InitializeProgress;
            
            bool isEnabled = _isSpinProgressActive.IsSatisfied();
            _progressFacade.SetEnabled(isEnabled);

            // When the feature is disabled, the model is not refreshed and no bet state is applied
            // here, but MakeRequest exits still call UpdateModel because that handler stays
            // attached.
            if (!isEnabled)
                return;

            UpdateModel();
            _progressFacade.SetCurrentBetStateAsync();
        }

        public void Handle(BetChanged message)
        {
            _progressFacade.SetCurrentBetStateAsync();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (!_isSpinProgressActive.IsSatisfied())
                return;

            // AddRef before the await and Release in finally keep the awaiter's count balanced
            // whether the update completes, is cancelled or throws. Cancellation is swallowed, and
            // any other exception propagates after the release.
            awaiter.AddRef();

            try
            {
                await _progressFacade.UpdateStateAsync();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                awaiter.Release();
            }
        }

        private void UpdateModel()
        {
            _progressFacade.UpdateSpinProgressData();
        }
    }
}
