using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// A game reopened in respins: tells the slot that respins run (RespinEvents.Start with the win so far)
    /// when the slot's generic game state machine enters RespinsRecovery.
    /// </summary>
    public class ReSpinsRecoveryEventSenderComponent : SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private ResponseState<SpinResponse> _state;

        public ReSpinsRecoveryEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine)
        {
            _stateMachine = stateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _state = _stateMachine.GetReSpinsRecovery();
            _state.ParamedEntered += Send;
        }

        public override void Unsubscribe()
        {
            if (_state != null)
            {
                _state.ParamedEntered -= Send;
            }

            base.Unsubscribe();
        }

        private void Send(SpinResponse current, SpinResponse previous)
        {
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.Start { WinAmount = current.WinAmount });
        }
    }
}
