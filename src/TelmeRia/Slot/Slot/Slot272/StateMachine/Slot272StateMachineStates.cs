/*
 * Holds the state machine's state names. Each uses nameof, so its value equals its identifier.
 */
namespace TelmeRia.Slot.Slot.Slot272.StateMachine
{
	internal static class Slot272StateMachineStates
	{
		public const string BaseGame = nameof(BaseGame);
		public const string MegaSymbol = nameof(MegaSymbol);
		public const string FreeSpinFeature = nameof(FreeSpinFeature);
	}
}
