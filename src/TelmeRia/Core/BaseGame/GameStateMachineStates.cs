/*
 * String names for game states. The first thirteen are also exposed as properties of the
 * GameStateMachine interface; the rest name respin, win-tier, jackpot and walking-icon states.
 */
namespace TelmeRia.Core.BaseGame
{
	/// <summary>
	/// Because these are const, each value is copied into calling assemblies at compile time, so
	/// changing a value means rebuilding those assemblies.
	/// </summary>
	public static class GameStateMachineStates
	{
		public const string Bonus = "Bonus";
		public const string BonusRecovery = "BonusRecovery";
		public const string FreeSpin = "FreeSpin";
		public const string FreeSpinRecovery = "FreeSpinRecovery";
		public const string Idle = "Idle";
		public const string InitGame = "InitGame";
		public const string MakeRequest = "MakeRequest";
		public const string RegularSpin = "RegularSpin";
		public const string Stop = "Stop";
		public const string ImmediatelyStop = "ImmediatelyStop";
		public const string BeginFreeSpins = "BeginFreeSpins";
		public const string EndOfFreeSpins = "EndOfFreeSpins";
		public const string Scatter = "Scatter";
		public const string BeginRespins = "BeginRespins";
		public const string Respins = "Respins";
		public const string EndOfRespins = "EndOfRespins";
		public const string RespinsRecovery = "RespinsRecovery";
		/// <summary>
		/// These are state names; they are separate from the ExtraWinType members that have similar
		/// names.
		/// </summary>
		public const string BigWin = "BigWin";
		public const string MegaWin = "MegaWin";
		public const string SuperWin = "SuperWin";
		public const string Jackpot = "Jackpot";
		public const string StickWalkingIcons = "StickWalkingIcons";
		public const string MoveWalkingIcons = "MoveWalkingIcons";
	}
}
