/*
 * Sets up the inherited sound component with three fixed sound names for the free-spins
 * background, the reel spin and the respin background. It also fetches the state machine's
 * EndOfFreeSpins state by name.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne.Fsm;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270SoundComponent : Slot137SoundComponent
    {
        private readonly BaseState _endOfFreeSpins;

        /// <summary>
        /// The three names go to the base constructor in the order that constructor takes them.
        /// </summary>
        public Slot270SoundComponent(IGameStateMachine<SpinResponse> stateMachine) 
            : base("free_spins_bg", "reels_spin_1", "respin_background")
        {
            _endOfFreeSpins = stateMachine.GetState<BaseState>("EndOfFreeSpins");
        }
    }
}
