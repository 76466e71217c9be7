/*
 * Turns game-state and animation signals into respin Start and End messages on the event
 * aggregator, asking the injected respin detector about the current and previous responses.
 * Entering InitGame sends Start when respins are already active. Leaving Stop sends Start on the
 * first respin. The end of the scoops animation checks for both the first and the last respin.
 */
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using Slots.Common;
using TelmeRia.Slot.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class Slot197EventSender : ListenerSlotComponent, IListener<Slot197Events.ScoopsAnimationFinished>
    {
        readonly IActivityReSpinDetector _respinDetector;

        public Slot197EventSender(IActivityReSpinDetector respinDetector) =>
            _respinDetector = respinDetector;

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnInitGameEntered;
            GameStateMachine.Stop.Exited += OnStopExited;
        }

        public override void Unsubscribe()
        {
            // Unsubscribe tolerates a missing state machine, but Subscribe dereferences it
            // directly, so the machine must be set before Subscribe runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.Stop.Exited -= OnStopExited;
                GameStateMachine.InitGame.Entered -= OnInitGameEntered;
            }

            base.Unsubscribe();
        }

        protected virtual void OnStopExited()
        {
            ConditionalSendRespinsStartEvent();
        }

        protected void ConditionalSendRespinsStartEvent()
        {
            // Each conditional sender posts only when the detector agrees, so a response that is
            // neither first nor last sends nothing.
            if (_respinDetector.IsFirstReSpin(CurrentResponse, PreviousResponse))
            {
                MachineEnvironment.EventAggregator.SendMessage(new Start());
            }
        }

        protected void ConditionalSendRespinsEndEvent()
        {
            if (_respinDetector.IsLastReSpin(CurrentResponse, PreviousResponse))
            {
                MachineEnvironment.EventAggregator.SendMessage(new End());
            }
        }

        void OnInitGameEntered()
        {
            if (_respinDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse))
            {
                MachineEnvironment.EventAggregator.SendMessage(new Start());
            }
        }

        public void Handle(Slot197Events.ScoopsAnimationFinished message)
        {
            // Start is checked before End, so a response that is both first and last produces
            // Start and then End.
            ConditionalSendRespinsStartEvent();
            ConditionalSendRespinsEndEvent();
        }
    }
}
