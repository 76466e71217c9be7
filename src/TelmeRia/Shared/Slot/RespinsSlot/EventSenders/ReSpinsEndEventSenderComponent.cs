using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// Tells the slot that respins end (RespinEvents.End with their win) when the slot's generic game state
    /// machine enters EndOfRespins.
    /// </summary>
    public class ReSpinsEndEventSenderComponent : SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private ResponseState<SpinResponse> _state;

        public ReSpinsEndEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine)
        {
            _stateMachine = stateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _state = _stateMachine.GetEndOfReSpins();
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
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.End { WinAmount = current.WinAmount });
        }
    }
}
