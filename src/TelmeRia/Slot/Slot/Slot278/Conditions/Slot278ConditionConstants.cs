/*
 * Holds this slot's condition names as strings. Most are nameof of themselves, so each value
 * equals its own identifier.
 */
using TelmeRia.Slot.Slot.Slot270.Conditions;

namespace TelmeRia.Slot.Slot.Slot278.Conditions
{
	public static class Slot278ConditionConstants
	{
		/// <summary>
		/// nameof of a Slot270 member yields only that member's name, so this value is the text
		/// IsSuperFreeSpins, whatever the Slot270 constant itself holds.
		/// </summary>
		public const string IsSuperFreeSpins = nameof(Slot270ConditionConstants.IsSuperFreeSpins);
		/// <summary>
		/// The same pattern applies here: the value is the text ReplaceFreeSpinsWilds, matched by
		/// name with Slot270.
		/// </summary>
		public const string ReplaceFreeSpinsWilds = nameof(Slot270ConditionConstants.ReplaceFreeSpinsWilds);
		public const string IsWildMultipliersActive = nameof(IsWildMultipliersActive);
		public const string IsAverageBetRecovery = nameof(IsAverageBetRecovery);
		public const string IsSuperReSpin = nameof(IsSuperReSpin);
		public const string IsAnySuperFeature = nameof(IsAnySuperFeature);
		public const string IsAnySuperFeatureStart = nameof(IsAnySuperFeatureStart);
		public const string IsProgressUpdateOnFeatureStart = nameof(IsProgressUpdateOnFeatureStart);
		public const string IsProgressUpdateOnFeatureEnd = nameof(IsProgressUpdateOnFeatureEnd);
		public const string IsUseAverageBetForJackpots = nameof(IsUseAverageBetForJackpots);
		public const string IsBonusWithoutExtraWin = nameof(IsBonusWithoutExtraWin);
		public const string JackpotUpdate = nameof(JackpotUpdate);
	}
}
