using Monosyne.Events;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// Footer sender of a slot with re-spins: besides the base messages, the reels stop when a
    /// re-spin begins and speed up when it is requested, the win is sent after each re-spin, the
    /// reels stop when the re-spins end in Idle, and skipping ends when they end in the scatter game.
    /// </summary>
    public class RespinFooterEventSenderComponent : FooterEventSenderComponent
    {
        protected IRespinsStateMachine<SpinResponse> _stateMachine;

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.Respins.Entering += SendStopMessage;
            _stateMachine.RespinsToMakeRequest.Triggered += SendAccelerateMessage;
            _stateMachine.EndRespinsToIdle.Triggered += OnEndRespinsToIdle;
            _stateMachine.Respins.ParamedExited += SendWinMessage;
            _stateMachine.EndRespinsToScatter.Finished += SendDisableFooterMessage;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.Respins.Entering -= SendStopMessage;
                _stateMachine.RespinsToMakeRequest.Triggered -= SendAccelerateMessage;
                _stateMachine.EndRespinsToIdle.Triggered -= OnEndRespinsToIdle;
                _stateMachine.Respins.ParamedExited -= SendWinMessage;
                _stateMachine.EndRespinsToScatter.Finished -= SendDisableFooterMessage;
            }

            base.Unsubscribe();
        }

        private void OnEndRespinsToIdle(Event e)
        {
            SendStopMessage();
        }
    }
}
