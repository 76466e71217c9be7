using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper
{
    /// <summary>
    /// Jackpot icon checks on the visible reels (one inner list per reel); a machine says which icons
    /// are jackpot icons. The jackpots' progressive states start at JackpotConstants'
    /// JackpotProgressiveStateStartId.
    /// </summary>
    public abstract class BaseJackpotHelper
    {
        protected int JackpotProgressiveStateStartId => JackpotConstants.JackpotProgressiveStateStartId;

        public abstract bool IsJackpotIcon(int icon);

        /// <summary>
        /// A reel index past the last reel has no jackpot icon.
        /// </summary>
        protected bool IsJackpotIconOnReel(List<List<int>> viewReels, int reelIndex)
        {
            if (reelIndex >= viewReels.Count)
            {
                return false;
            }

            return viewReels[reelIndex].Any(IsJackpotIcon);
        }

        protected bool IsJackpotIconOnLastReel(List<List<int>> viewReels)
        {
            return IsJackpotIconOnReel(viewReels, viewReels.Count - 1);
        }
    }
}
