/*
 * Describes three jackpots, their icon ids and an always-active state. It routes the interface's
 * members to the inherited base-helper implementations.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Slot.Slot.Slot167.Jackpot
{
	internal class Slot167JackpotHelper : BaseMultiIconsJackpotHelper, IMultiIconsJackpotHelper, IBaseJackpotHelper
	{
		public int JackpotsCount => 3;

		public override IList<int> JackpotIconIds => Slot167Constants.JackpotIconIds;

		public bool IsJackpotActive(int freeSpinsModeId)
		{
			return true;
		}

		/// <summary>
		/// These explicit implementations forward to the base class, so calls through the interface
		/// get the inherited behaviour.
		/// </summary>
		int IBaseJackpotHelper.JackpotProgressiveStateStartId => base.JackpotProgressiveStateStartId;

		bool IBaseJackpotHelper.IsJackpotIconOnReel(List<List<int>> viewReels, int reelIndex)
		{
			return base.IsJackpotIconOnReel(viewReels, reelIndex);
		}

		bool IBaseJackpotHelper.IsJackpotIconOnLastReel(List<List<int>> viewReels)
		{
			return base.IsJackpotIconOnLastReel(viewReels);
		}
	}
}
