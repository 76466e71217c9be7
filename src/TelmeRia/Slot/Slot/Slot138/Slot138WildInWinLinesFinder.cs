/*
 * Finds the given icon ids in the stop response's view reels, but only when the spin has win
 * lines; otherwise it returns an empty array. The matching cells come back ordered by reel, then
 * by line.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;

namespace TelmeRia.Slot.Slot.Slot138
{
	internal class Slot138WildInWinLinesFinder : Slot134IconsInWinLinesFinder
	{
		/// <summary>
		/// A null WinLines list counts as no win, the same as an empty one.
		/// </summary>
		protected override bool IsNoWin => WinLines == null || WinLines.Count == 0;

		public override IList<IconIndex> FindIcons (params int[] icons)
		{
			if (IsNoWin || icons.Length == 0)
			{
				return new IconIndex[0];
			}

			var resultList = new List<IconIndex>();

			var reels = Response.ViewReels;

			for (var i = 0; i < reels.Count; i++)
			{
				for (var j = 0; j < reels[i].Count; j++)
				{
					if (icons.Contains (reels[i][j]))
					{
						resultList.Add (new IconIndex(i, j, reels[i][j]));
					}
				}
			}

			// Lowest reel comes first, then lowest line within each reel.
			return resultList.OrderBy (x => x.Reel)
				.ThenBy (x => x.Line)
				.ToList();
		}
	}
}
