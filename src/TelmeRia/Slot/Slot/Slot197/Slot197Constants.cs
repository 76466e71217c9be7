/*
 * Shared ids, counts and engine indexes for this game. The icon groups overlap, and other
 * components test these lists to pick or replace icons.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot197
{
	internal static class Slot197Constants
	{
		public const int RegularEngineIndex = 0;
		public const int RegularSlotMode = 0;
		public const int ReSpinSlotMode = 1;
		public const int ReelCount = 5;
		public const int LineCount = 4;
		public const int WildIconId = 2;
		public const int EmptyIcon = 14;
		public const int SpecialIconId = 15;
		public const int IceCreamCount = 20;
		public const int JackpotsCount = 3;
		public const int DelayBeforeNewPrize = 500;
		public const int DelayBeforeShowPopup = 3000;
		public const int DisplayedPrizesCount = 6;
		public const int SpinTurnoverCount = 1;
		public const int MaxFeatureTriggerCount = 5;

		public const int HolderPoolSize = 10;
		//3..11
		public static readonly IList<int> NormalIconIds = Enumerable.ToList(Enumerable.Range(3, 9));
		//14..21
		public static readonly IList<int> SpecialIconIds = Enumerable.ToList(Enumerable.Range(EmptyIcon, 8));

		/// <summary>
		/// The ids run from 15 to 21. They are the SpecialIconIds without the empty icon 14.
		/// </summary>
		public static readonly IList<int> IceCreamIconIds = Enumerable.ToList(Enumerable.Range(SpecialIconId, 7));

		/// <summary>
		/// The icon enumerator swaps these ids for a random normal icon when it restores regular
		/// reels.
		/// </summary>
		public static readonly IList<int> NotUsedIconIds = new List<int>() { 12, 13 };

		/// <summary>
		/// Engines 1 to 4 are the respin engines. The icon enumerator maps view line n to engine n
		/// + 1.
		/// </summary>
		public static readonly IReadOnlyList<int> ReSpinEngineIndexes = new List<int>() { 1, 2, 3, 4 };
	}
}
