/*
 * Holds this slot's condition names as string constants. Each is built with nameof, so its value
 * equals its own identifier, and renaming a constant also changes the string it matches.
 */
namespace TelmeRia.Slot.Slot.Slot272.Conditions
{
	internal static class Slot272ConditionConstants
	{
		public const string IsBaseGame = nameof(IsBaseGame);
		public const string IsMegaSymbol = nameof(IsMegaSymbol);
		public const string IsMegaSymbolMultiplier = nameof(IsMegaSymbolMultiplier);
		public const string IsFreeSpinFeature = nameof(IsFreeSpinFeature);
		public const string IsInitToFreeSpinsRecovery = nameof(IsInitToFreeSpinsRecovery);
		public const string IsBonusRecoveryToFreeSpins = nameof(IsBonusRecoveryToFreeSpins);
		public const string IsBonusRecoveryToEndFreeSpins = nameof(IsBonusRecoveryToEndFreeSpins);
	}
}
