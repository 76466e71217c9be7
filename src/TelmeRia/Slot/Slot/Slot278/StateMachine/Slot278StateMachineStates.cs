/*
 * Holds the single Progress state name, which equals its identifier through nameof.
 */
namespace TelmeRia.Slot.Slot.Slot278.StateMachine
{
	public static class Slot278StateMachineStates
	{
		public const string Progress = nameof(Progress);
	}
}
