/*
 * Extends the footer event sender so the end of respins also sends the footer stop message. The
 * respins state machine is stored when the base asks for the state machine. Subscribe depends on
 * that having happened first, because it attaches to the stored machine's EndRespinsToIdle
 * transition.
 */
using System;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Monosyne.Events;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    internal class Slot231FooterEventSenderComponent : FooterEventSenderComponent
    {
        private IRespinsStateMachine<Core.ReelNetAPI.SpinResponse> _stateMachine;

        protected override IGameStateMachine<Core.ReelNetAPI.SpinResponse> GetStateMachineInternal()
        {
            // Stores the cast machine in the field while returning it, so Subscribe and
            // Unsubscribe can use it later.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<Core.ReelNetAPI.SpinResponse>>();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.EndRespinsToIdle.Triggered += EndRespinsToIdleOnTriggered;
        }

        public override void Unsubscribe()
        {
            // Covers an Unsubscribe that runs before the machine was ever fetched.
            if (_stateMachine != null)
            {
                _stateMachine.EndRespinsToIdle.Triggered -= EndRespinsToIdleOnTriggered;
            }

            base.Unsubscribe();
        }

        private void EndRespinsToIdleOnTriggered(Event e)
        {
            SendStopMessage();
        }
    }
}
