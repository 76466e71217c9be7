/*
 * Shared layout constants and ids for Slot153, plus the rule for the next coins-to-collect target.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot153
{
	internal static class Slot153Helper
	{
		public const int LineCount = 3;
		public const int ReelCount = 5;
		public const int RegularEngineIndex = 0;
		public const int FreeEngineStartIndex = 1;
		public const int FreeEnginesCount = 8;
		public const int WildIconId = 2;
		public const int FreeSpinsProgressiveStateId = 3;
		public const string Show3Name = "show_3";
		public const string Show4Name = "show_4";

		public static readonly IList<int> JackpotProgressiveIds = new[]
		{
			0,
			1,
			2
		};

		public static int GetCoinsToCollect(ProgressiveState state, int progressStepSize)
		{
			var progress = state.currentProgress;
			// Progress is rounded down to a multiple of the step, then one step is added. For
			// example, progress 7 with step 5 gives 7 - 2 + 5 = 10, and progress 10 gives 15. A
			// step of 0 throws DivideByZeroException.
			return progress - progress % progressStepSize + progressStepSize;
		}
	}
}
