/*
 * Reuses the Slot137 sound component, passing this slot's sound names for the free-spins
 * background, reel spin and respin background, and keeps the game state machine it is given.
 */
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283SoundComponent : Slot137SoundComponent
	{
		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		public Slot283SoundComponent(IGameStateMachine<SpinResponse> stateMachine)
			: base("free_spins_bg", "reels_spin_1", "respin_background")
		{
			_stateMachine = stateMachine;
		}
	}
}
