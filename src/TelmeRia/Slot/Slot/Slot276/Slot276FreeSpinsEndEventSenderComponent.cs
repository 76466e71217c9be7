/*
 * Publishes a free-spins Ended message each time the game state machine enters its
 * "EndOfFreeSpins" state. The state is looked up once in the constructor. Subscribe attaches the
 * handler to its Entered event and Unsubscribe detaches it, so messages are sent only between
 * those two calls.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot276
{
    public class Slot276FreeSpinsEndEventSenderComponent : SlotComponent
    {
        private readonly Slots.Common.IEventAggregator _eventAggregator;
        private readonly Monosyne.Fsm.BaseState _freeSpinsEnd;
        public Slot276FreeSpinsEndEventSenderComponent(Slots.Common.IEventAggregator eventAggregator, IGameStateMachine<SpinResponse> stm)
        {
            _eventAggregator = eventAggregator;
            _freeSpinsEnd = stm.GetState<Monosyne.Fsm.BaseState>("EndOfFreeSpins");
        }
        public override void Subscribe()
        {
            base.Subscribe();
            _freeSpinsEnd.Entered += SendFreeSpinsEndMessage;
        }
        public override void Unsubscribe()
        {
            // Calling Subscribe twice without this would attach the handler twice, sending two
            // messages per entry.
            _freeSpinsEnd.Entered -= SendFreeSpinsEndMessage;
            base.Unsubscribe();
        }

        private void SendFreeSpinsEndMessage()
        {
            _eventAggregator.SendMessage<TelmeRia.Core.EventArgs.FreeSpins.Ended>();
        }
    }
}
