/*
 * Holds condition names as nameof strings. They cover the four free spin grid sizes, a minimum
 * feature bet, recovery of bonus and free spins together, and bonus transitions to big, mega and
 * super win.
 */
namespace TelmeRia.Slot.Slot.Slot273
{
	public static class Slot273ConditionConstants
	{
		public const string IsFreeSpins5x3 = nameof(IsFreeSpins5x3);
		public const string IsFreeSpins5x4 = nameof(IsFreeSpins5x4);
		public const string IsFreeSpins5x5 = nameof(IsFreeSpins5x5);
		public const string IsFreeSpins5x6 = nameof(IsFreeSpins5x6);
		public const string MinimumFeatureBet = nameof(MinimumFeatureBet);
		public const string IsBonusAndFreeSpinsRecovery = nameof(IsBonusAndFreeSpinsRecovery);
		public const string BonusToBigWin = nameof(BonusToBigWin);
		public const string BonusToMegaWin = nameof(BonusToMegaWin);
		public const string BonusToSuperWin = nameof(BonusToSuperWin);
	}
}
