/*
 * Sends one message each time the state the derived class picks is entered with a response.
 * Subscribe asks GetState for the state, and each entry sends what CreateMessage builds from the
 * current response. The previous response is ignored.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// Tells the slot about its respins when the slot's generic game state machine enters the sender's state.
    /// </summary>
    public abstract class ReSpinsEventSenderComponent<TMessage> : SlotComponent
    {
        protected readonly IGameStateMachine<SpinResponse> StateMachine;
        private ResponseState<SpinResponse> _state;

        protected ReSpinsEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine)
        {
            StateMachine = stateMachine;
        }

        protected abstract ResponseState<SpinResponse> GetState();

        protected abstract TMessage CreateMessage(SpinResponse current);

        public override void Subscribe()
        {
            base.Subscribe();
            // The state is fetched at Subscribe, not in the constructor, and kept so that
            // Unsubscribe detaches from that same state. If Unsubscribe runs before Subscribe, the
            // state is null and nothing is detached.
            _state = GetState();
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
            MachineEnvironment.EventAggregator.SendMessage(CreateMessage(current));
        }
    }
}
