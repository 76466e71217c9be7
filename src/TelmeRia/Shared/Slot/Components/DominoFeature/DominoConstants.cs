/*
 * Holds shared Domino feature values: the reel panel holder ids, an ignored icon id, the list of
 * domino face pairs, and the board size of each segment along with their totals.
 */
namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class DominoConstants
	{
		#region Reel game constants
		public const string SlotPanelHolderId = "domino_panel_placeholder";
		public const string SlotAnimationHolderId = "domino_animation_holder";
		public const int IgnoredSlotIconId = 1;
		#endregion
		#region Feature constants
		/// <summary>
		/// Builds every pair of faces from 1 to 6 where the first face is not above the second,
		/// which gives 21 pairs, then appends (0,0), for 22 entries in all.
		/// </summary>
		private static List<Tuple<int, int>> GenerateDominoesIds()
		{
			var ids = new List<Tuple<int, int>>();
			for (int first = 1; first <= 6; first++)
			{
				for (int second = first; second <= 6; second++)
				{
					ids.Add(Tuple.Create(first, second));
				}
			}
			//gold one
			ids.Add(Tuple.Create(0, 0));
			return ids;
		}
		public static readonly List<Tuple<int, int>> DominoIds = GenerateDominoesIds();
		public static readonly List<int> BoardDominoesAmountTemplates = new List<int> { 10, 15, 20, 25, 30 };
		/// <summary>
		/// Sum of the templates, 10+15+20+25+30 = 100; the segment count below is 5.
		/// </summary>
		public static readonly int DominoesAmountInLine = BoardDominoesAmountTemplates.Sum();
		public static readonly int SegmentsAmountInLine = BoardDominoesAmountTemplates.Count;
		#endregion
	}
}
