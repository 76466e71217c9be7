/*
 * Sends one Win event each time the game state machine exits its end-of-free-spins state. The
 * event carries the current response's free-spins amount as the win and zero as the second
 * argument.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.VaultAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205.FreeSpin
{
    /// <summary>
    /// Component to recalculate the balance when the free spins end.
    /// </summary>
    internal class Slot205FreeSpinsUpdatedBalanceComponent : SlotComponent
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;

        /// <inheritdoc />
        public Slot205FreeSpinsUpdatedBalanceComponent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Hooked to Exited rather than Entered, so the message goes out as the
            // end-of-free-spins state is left.
            GameStateMachine.EndOfFreeSpins.Exited += UpdatedFinalBalance;
        }

        public override void Unsubscribe()
        {
            // The state machine can be null at teardown, so unhooking is guarded.
            if (GameStateMachine != null)
                GameStateMachine.EndOfFreeSpins.Exited -= UpdatedFinalBalance;
            base.Unsubscribe();
        }

        private void UpdatedFinalBalance()
        {
            // FreeSpinsAmount is cast to long, and CurrentResponse must be set when the state
            // exits.
            _eventAggregator.SendMessage(new SlotEvents.Win((long)CurrentResponse.FreeSpinsAmount, 0));
        }
    }
}
