/*
 * Default chest settings for the progressive feature. Every property is settable, so these values
 * hold only when configuration does not replace them.
 */
using TelmeRia.Slot.SlotCommon.Slot237;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	public class Slot286ProgressiveConfig : ISlot237ChestConfig
	{
		public IList<int> ChestProgressiveIds { get; set; } = new List<int>() { 0, 1, 2 };

		public IList<int> ChestWildIds { get; set; } = new List<int>() { 15, 16, 17, 42, 43, 44 };

		public IList<int> ChestWildSubstituteIds { get; set; } = new List<int> { 15, 16, 17, 42, 43, 44 };

		public int DelayBeforeFly { get; set; } = 205;

		public int DelayBeforeSubstitute { get; set; } = 200;

		public string IconAnimationName { get; set; } = string.Empty;

		public string SoundHolderName { get; set; } = "wild_sound";

		/// <summary>
		/// The keys are the three chest wild ids. Each list adds a second id (42 to 44), so both
		/// icon variants count toward the same chest.
		/// </summary>
		public IDictionary<int, IList<int>> MappingIconIds { get; set; } = new Dictionary<int, IList<int>>()
		{
			{15, new List<int>(){15, 42} },
			{16, new List<int>(){16, 43} },
			{17, new List<int>(){17, 44} }
		};
	}
}
