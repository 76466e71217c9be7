/*
 * Shared constants for Slot119, covering the reel grid, the regular and free spins engine indices,
 * icon ids, animation names and fake icon pools. It also has one helper that reads the wild reel
 * count from a spin response.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot119
{
	public static class Slot119Helper
	{
		public const int LineCount = 3;
		public const int ReelCount = 5;
		public const int RegularEngineIndex = 0;
		/// <summary>
		/// Free spins engines take indices FreeEngineStartIndex to FreeEngineStartIndex +
		/// FreeEnginesCount - 1, that is 1 to 4, after the regular engine at 0.
		/// </summary>
		public const int FreeEngineStartIndex = 1;
		public const int FreeEnginesCount = 4;
		public const int ScatterIconId = 1;
		public const int WildIconId = 2;
		public const int MoreBuffaloIconId = 28;
		public const int JackpotIconId = 29;
		public const int MinorJackpotIconsCount = 1;
		public const int MajorJackpotIconsCount = 2;
		public const int GrandJackpotIconsCount = 3;
		public const string MinorJackpotAnimName = "minor";
		public const string MajorJackpotAnimName = "major";
		public const string GrandJackpotAnimName = "grand";
		public const int JackpotProgressiveStateStartId = 1;
		public const int FreeSpinsProgressiveIconId = 14;
		public const int FreeSpinsProgressiveIconFakeId = 33;
		public const int FreeSpinsWildIconId = 16;
		public const int FreeSpinsProgressiveStateId = 0;
		public const int ProgressiveIconFlyDelay = 300;
		public const string Anim1Name = "anim_1";
		public const string Anim2Name = "anim_2";
		public const string Anim3Name = "anim_3";
		public const string Show1Name = "show_1";
		public const string Show2Name = "show_2";
		public const string HoleName = "hole";
		public const string HoleWithCoinsName = "hole_with_coins";
		public const string DimmedSlotName = "dimmed_top_slot";
		
		/// <summary>
		/// Holds each free spins engine index from 1 to 4 exactly once, in the order listed.
		/// </summary>
		public static readonly int[] FreeSpinsSlotsPassOrder = { 3, 1, 2, 4 };
		public static readonly int[] RegularSpinFakeIcons = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
		public static readonly int[] FreeSpinsFakeIcons = { 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26 };

		/// <summary>
		/// Returns 0 when there is no response, no free spins or no active game zones. Otherwise it
		/// returns the first active zone minus one, so a zone value of 3 gives 2 wild reels.
		/// SetWildReels and EnableWildReels both treat any result below 1 as no wild reels.
		/// </summary>
		public static int GetWildReelsCount(SpinResponse current)
		{
			if (current == null || current.FreeSpins.Count == 0 || current.ActiveGameZones == null || current.ActiveGameZones.Count == 0)
			{
				return 0;
			}
			return current.ActiveGameZones[0] - 1;
		}
	}
}
