/*
 * Names the reel game's states as strings and adds BaseGameLogic extensions that post a state name
 * as an event, end the first active state's enter action, or test which state is first active.
 */
namespace TelmeRia.Core.BaseGame
{
	using Monosyne.Actions;
	using Monosyne.Events;
	using Monosyne.Fsm;

	public static class ReelsStates
	{
		public static string Idle = "Idle";
		public static string MakeRequest = "MakeRequest";
		public static string Stopping = "Stopping";
		/// <summary>
		/// The string posted for this state is "OnSlotStop", not the field's name.
		/// </summary>
		public static string NextProcess = "OnSlotStop";
		public static string Stop = "Stop";
		public static string RegularSpin = "RegularSpin";
		public static string FreeSpin = "FreeSpin";
		public static string FreeSpinRecovery = "FreeSpinRecovery";
		public static string StartFreeSpin = "StartFreeSpin";
		public static string EndFreeSpin = "EndFreeSpin";
		public static string AutoSpin = "AutoSpin";
		public static string Scatter = "Scatter";
		public static string Bonus = "Bonus";
		public static string ReSpin = "ReSpin";
		public static string ReSpinRecovery = "ReSpinRecovery";
		public static string StartReSpin = "StartReSpin";
		public static string EndReSpin = "EndReSpin";
		public static string LastReSpin = "LastReSpin";

		public static void GoTo(this BaseGameLogic gameLogic, string state)
		{
			gameLogic.PostEvent(new ParamEvent<string>(state));
		}

		/// <summary>
		/// Needs at least one active state, because it indexes [0] without checking. A null enter
		/// action is skipped through ?., but an enter action that is not an AbstractAction fails
		/// the cast with InvalidCastException.
		/// </summary>
		public static void EndActiveState(this BaseGameLogic gameLogic)
		{
			((AbstractAction)gameLogic.StateMachine.GetActiveStates()[0].EnterAction)?.End();
		}

		public static bool ActiveStateIs(this BaseGameLogic gameLogic, string state)
		{
			return gameLogic.StateMachine.GetActiveStates().Count > 0
				&& gameLogic.StateMachine.GetActiveStates()[0].Id == state;
		}
	}
}
