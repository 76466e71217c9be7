/*
 * Extension methods that group ExtraWinType values into win tiers.
 */
namespace TelmeRia.Core.ReelNetAPI
{
	public static class ExtraWinHelper
	{
		public static bool IsBigWin(this ExtraWinType winType)
		{
			return winType == ExtraWinType.BigWin || winType == ExtraWinType.BigWinAndDust;
		}

		public static bool IsMegaWin(this ExtraWinType winType)
		{
			// FreeXpBigWin belongs to this tier, not to IsBigWin.
			return winType == ExtraWinType.MegaWin || winType == ExtraWinType.EpicWin || winType == ExtraWinType.FreeXpBigWin;
		}

		public static bool IsSuperWin(this ExtraWinType winType)
		{
			return winType == ExtraWinType.SuperWin;
		}

		public static bool IsBigWinOrMegaWin(this ExtraWinType winType)
		{
			// True for BigWin, BigWinAndDust, MegaWin, EpicWin, FreeXpBigWin and SuperWin.
			return IsBigWin(winType) || IsMegaWin(winType) || IsSuperWin(winType);
		}

		public static bool IsFreeXpBigWin(this ExtraWinType winType)
		{
			return winType == ExtraWinType.FreeXpBigWin;
		}
	}
}
