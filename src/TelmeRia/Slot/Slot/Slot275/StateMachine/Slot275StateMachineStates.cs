/*
 * Holds two state names whose values equal their identifiers through nameof.
 */
namespace TelmeRia.Slot.Slot.Slot275.StateMachine
{
	internal static class Slot275StateMachineStates
	{
		public const string WildWinLine = nameof(WildWinLine);
		public const string ExtraWinLine = nameof(ExtraWinLine);
	}
}
