using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Slot.Slot151.Config;

namespace TelmeRia.Slot.Slot.Slot151.Jackpot
{
    /// <summary>
    /// Jackpot rules of slot 151: the jackpot scatter and the jackpot wild are its jackpot icons; three jackpots
    /// (as slot 167, built on this machine, and 197, which shares its jackpot tooltip, have), active in every
    /// free-spins mode.
    /// </summary>
    public class Slot151JackpotHelper : BaseMultiIconsJackpotHelper, IMultiIconsJackpotHelper, IBaseJackpotHelper
    {
        public int JackpotsCount => 3;

        public override IList<int> JackpotIconIds { get; } = new[] { Slot151Constants.ScatterIconJackpotId, Slot151Constants.WildIconJackpotId };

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
