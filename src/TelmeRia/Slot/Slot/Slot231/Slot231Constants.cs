/*
 * Holds the fixed icon ids, reel and line counts, delays in milliseconds and lookup tables used by
 * this slot's code.
 */
namespace TelmeRia.Slot.Slot.Slot231 {
	using TelmeRia.Core;
	using System.Collections.Generic;

	#region Slot231Constants
	public class Slot231Constants {
		public const int RegularEngineIndex = 0;

		public const int ReelsCount = 5;
		public const int LinesCount = 3;

		public const int MultiplierDelay = 3700;
		public const int WildsDelay = 400;

		public const int Scatter = 1;
		public const int Wild = 2;
		public const int Hammer = 20;

		public const int RandomWildId = 12;
		public const int RandomWildReelId = 11;
		public const int TallWildCopy = 21;
		public const int SuperFreeSpinsId = 7;

		/// <summary>
		/// Collects four of the icon ids declared above into one list.
		/// </summary>
		public static readonly IList<int> LandingIcons = new List<int>() {
			Scatter, Hammer, RandomWildId, RandomWildReelId
		};

		/// <summary>
		/// Maps free-spin mode numbers to string keys; indexing a mode other than 1, 2 or 3 throws
		/// KeyNotFoundException.
		/// </summary>
		public static IReadOnlyDictionary<int, string> FreeSpinModeToId = new Dictionary<int, string>() {
			{ 1, "fs_multi" },
			{ 2, "fs_tall" },
			{ 3, "fs_random" },
		};

		/// <summary>
		/// Lists SuperFreeSpinsId (7) together with three literal ids.
		/// </summary>
		public static readonly IReadOnlyList<int> TallWildsFreeSpinIds = new List<int>() { 
			2, 4, 6, SuperFreeSpinsId
		};
	}
	#endregion
}
