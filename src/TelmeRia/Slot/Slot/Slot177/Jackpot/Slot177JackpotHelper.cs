using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    /// <summary>
    /// Jackpot rules of slot 177: its six jackpots are won with the rapid fire icons (the common one and the
    /// platinum one), in every free-spins mode.
    /// </summary>
    internal class Slot177JackpotHelper : BaseMultiIconsJackpotHelper, IMultiIconsJackpotHelper, IBaseJackpotHelper
    {
        public int JackpotsCount => Slot177Constants.JackpotsCount;

        public override IList<int> JackpotIconIds => Slot177Constants.JackpotIconIds;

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
