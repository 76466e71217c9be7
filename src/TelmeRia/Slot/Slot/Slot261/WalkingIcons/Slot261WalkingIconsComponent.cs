/*
 * Removes all walking icons whenever the game state machine enters the free-spin state or the
 * end-of-free-spins state. Both states are fetched once in the constructor; Subscribe and
 * Unsubscribe attach and detach the same handler on each of them.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.WalkingIcons;
using TelmeRia.Slot.Components;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons
{
    public class Slot261WalkingIconsComponent : SlotComponent
    {
        private readonly IWalkingIconsController _iconsController;
        /// <summary>
        /// Filled in the constructor, so the state machine must already provide both states when
        /// this component is built.
        /// </summary>
        private readonly IList<BaseState> _states = new List<BaseState>();

        public Slot261WalkingIconsComponent(IWalkingIconsController iconsController, IGameStateMachine<SpinResponse> stm)
        {
            _iconsController = iconsController;
            _states.Add(stm.GetFreeSpin());
            _states.Add(stm.GetEndOfFreeSpins());
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // Hooked to Entering, so removal happens on entry to each state, not on exit.
            foreach (var state in _states)
                state.Entering += OnStateEntered;
        }

        public override void Unsubscribe()
        {
            // Detached before base.Unsubscribe, the reverse of the order in Subscribe.
            foreach (var state in _states)
                state.Entering -= OnStateEntered;

            base.Unsubscribe();
        }

        private void OnStateEntered()
        {
            _iconsController.RemoveIcons();
        }
    }
}
