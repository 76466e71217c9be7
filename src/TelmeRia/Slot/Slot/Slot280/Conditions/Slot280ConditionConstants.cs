/*
 * Holds condition names as nameof strings. They cover frame availability, the first opening per
 * session, the base game, free spins and super free spins phases, respin endings, the five icons
 * respin feature, and good fortune. Renaming a constant changes the string it matches.
 */
namespace TelmeRia.Slot.Slot.Slot280.Conditions
{
	internal static class Slot280ConditionConstants
	{
		public const string IsFrameAvailable = nameof(IsFrameAvailable);
		public const string IsFirstTimePerSessionOpened = nameof(IsFirstTimePerSessionOpened);
		public const string IsBaseGame = nameof(IsBaseGame);
		public const string IsFreeSpinsActive = nameof(IsFreeSpinsActive);
		public const string IsFreeSpinsAndReSpinsEnd = nameof(IsFreeSpinsAndReSpinsEnd);
		public const string IsSuperFreeSpinsStarted = nameof(IsSuperFreeSpinsStarted);
		public const string IsSuperFreeSpinsActive = nameof(IsSuperFreeSpinsActive);
		public const string IsSuperFreeSpinsEnded = nameof(IsSuperFreeSpinsEnded);
		public const string IsBonusRecoveryToEndReSpins = nameof(IsBonusRecoveryToEndReSpins);
		public const string Is5IconsRespinFeatureActive = nameof(Is5IconsRespinFeatureActive);
		public const string Is5IconsRespinFeatureEnd = nameof(Is5IconsRespinFeatureEnd);
		public const string IsGoodFortune = nameof(IsGoodFortune);
	}
}
