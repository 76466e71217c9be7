/*
 * Cash-icon data for one group: the positions of its icons, the win per icon, and a separately
 * supplied icon count used for the total.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    public class Slot221CashIconAnimationModel
    {
        private readonly int _iconsCount;

        public IList<IconIndex> IconsOnReels { get; }

        public long IconWinAmount { get; }

        /// <summary>
        /// Uses the passed count, not IconsOnReels.Count. For example, 3 × 50 gives 150.
        /// </summary>
        public long TotalWin => IconWinAmount * _iconsCount;

        public Slot221CashIconAnimationModel(IList<IconIndex> iconsOnReels, long iconWinAmount, int iconsCount)
        {
            _iconsCount = iconsCount;
            IconsOnReels = iconsOnReels;
            IconWinAmount = iconWinAmount;
        }

        public long GetWinAmountOnReel(int reelIndex)
        {
            // Two icons on the given reel at 50 each gives 100, and a reel with no icons gives 0.
            return IconsOnReels.Count(i => i.Reel == reelIndex) * IconWinAmount;
        }

        public IList<IconIndex> GetIconsOnReel(int iconIndex)
        {
            // Despite its name, the argument is compared with each icon's reel.
            return IconsOnReels.Where(i=>i.Reel == iconIndex).ToList();
        }
    }
}
