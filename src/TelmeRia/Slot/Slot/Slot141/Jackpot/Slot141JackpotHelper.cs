using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Slot.Slot134;

namespace TelmeRia.Slot.Slot.Slot141.Jackpot
{
    /// <summary>
    /// Jackpot rules of slot 141: the jackpot icons of Slot141Constants win Slot134's five jackpots
    /// (its config extends Slot134's jackpot config); the jackpot component itself turns them off in
    /// free spins.
    /// </summary>
    internal class Slot141JackpotHelper : BaseMultiIconsJackpotHelper, IMultiIconsJackpotHelper, IBaseJackpotHelper
    {
        public int JackpotsCount => Slot134Constants.JackpotsCount;

        public override IList<int> JackpotIconIds => Slot141Constants.JackpotIconIds;

        public bool IsJackpotActive(int freeSpinsModeId)
        {
            return true;
        }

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
