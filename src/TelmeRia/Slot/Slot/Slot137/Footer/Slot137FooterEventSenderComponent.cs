/*
 * Sends footer messages at the respin points of the game state machine, in addition to those the
 * base footer sender handles. GetStateMachineInternal stores the respins state machine when it
 * returns it, and Subscribe then attaches handlers to the respin states and transitions.
 * Unsubscribe removes the same handlers only if the machine was ever obtained.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.SlotEventSenders;
using ReelsEngine.Components;
using System;

namespace TelmeRia.Slot.Slot.Slot137.Footer
{
    internal class Slot137FooterEventSenderComponent : FooterEventSenderComponent
    {
        protected IRespinsStateMachine<SpinResponse> _stateMachine;

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Assigns the field and returns it in one step, so the cached machine is always the
            // one the base received.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // _stateMachine must already be set here, since it is dereferenced directly after
            // base.Subscribe.
            _stateMachine.Respins.Entering += SendStopMessage;
            _stateMachine.RespinsToMakeRequest.Triggered += SendAccelerateMessage;
            _stateMachine.EndRespinsToIdle.Triggered += EndRespinsToIdleOnTriggered;
            _stateMachine.Respins.ParamedExited += SendWinMessage;
            _stateMachine.EndRespinsToScatter.Finished += SendDisableFooterMessage;
        }

        public override void Unsubscribe()
        {
            // The guard covers Unsubscribe being called when the state machine was never obtained.
            if (_stateMachine != null)
            {
                _stateMachine.Respins.Entering -= SendStopMessage;
                _stateMachine.RespinsToMakeRequest.Triggered -= SendAccelerateMessage;
                _stateMachine.EndRespinsToIdle.Triggered -= EndRespinsToIdleOnTriggered;
                _stateMachine.Respins.ParamedExited -= SendWinMessage;
                _stateMachine.EndRespinsToScatter.Finished -= SendDisableFooterMessage;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// Adapts the transition's event signature to the parameterless stop message, so leaving
        /// respins for idle sends the same message as entering respins.
        /// </summary>
        private void EndRespinsToIdleOnTriggered(Monosyne.Events.Event e)
        {
            SendStopMessage();
        }
    }
}
