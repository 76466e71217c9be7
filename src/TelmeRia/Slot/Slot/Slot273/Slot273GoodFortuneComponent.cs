/*
 * Extends the inherited good-fortune trigger so that none of its three start checks fire while the
 * response carries free spins, where free-spin mode means a non-empty FreeSpins list. The
 * win-amount threshold is scaled from the feature bet's total value.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot147;

namespace TelmeRia.Slot.Slot.Slot273
{
	internal class Slot273GoodFortuneComponent : Slot147GoodFortuneComponent
	{
		private readonly FeatureBetFeatureManager _betManager;

		public Slot273GoodFortuneComponent(FeatureBetFeatureManager betManager, int probability, int minimalWinMultiplier) :
			base(probability, minimalWinMultiplier)
		{
			_betManager = betManager;
		}

		protected override bool IsStartByFreeSpins(SpinResponse current, SpinResponse _) =>
			current.IsScatter && !IsFreeSpinMode(current);

		protected override bool IsStartByBonusGame(SpinResponse current) =>
			base.IsStartByBonusGame(current) && !IsFreeSpinMode(current);

		/// <summary>
		/// With TotalFeatureValue 50 and a multiplier of 10, the win must exceed 500 before the
		/// trigger can fire.
		/// </summary>
		protected override bool IsStartByWinAmount(SpinResponse current) =>
			current.WinAmount > _betManager.TotalFeatureValue * _minimalWinMultiplier && !IsFreeSpinMode(current);

		private bool IsFreeSpinMode(SpinResponse current) => current.FreeSpins.Count > 0;
	}
}
