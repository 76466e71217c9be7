/*
 * Orders icons so that any icon with BONUS_ICON_INDEX comes after every other icon. Icons of the
 * same kind are ordered by X, then by Y.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
	using System.Collections.Generic;

	using ReelsEngine.ReelsSceneObjects;

	internal class Slot80IconDrawOrderComparer : IComparer<IconsInfo>
	{
		public int Compare(IconsInfo a, IconsInfo b)
		{
			var isBonusIconFirst = Slot80Constants.BONUS_ICON_INDEX == a.Id;
			var isBonusIconSecond = Slot80Constants.BONUS_ICON_INDEX == b.Id;

			if (isBonusIconFirst == isBonusIconSecond)
			{
				var xComparison = a.Position.X.CompareTo(b.Position.X);

				if (xComparison != 0)
				{
					return xComparison;
				}

				return a.Position.Y.CompareTo(b.Position.Y);
			}

			// Example: bonus icon a at X 0 against non-bonus b at X 4 returns 1, which puts a
			// after b despite its smaller X.
			return isBonusIconFirst ? 1 : -1;
		}
	}
}
