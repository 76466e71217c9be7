/*
 * Holds this slot's icon ids and small checks over spin data: whether a jackpot icon (13 or 16)
 * sits on a given reel or on the last visible reel, and whether a random multiplier paid out.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot113
{
    public class Slot113Helper
    {
        public const int JackpotIconId = 13;
        public const int RandomWildIconId = 14;
        public const int DoubleJackpotIconId = 16;

        /// <summary>
        /// The sticky and non-sticky random wild variants share the same ids, 14 and 15.
        /// </summary>
        public const int RandomWildStickyIconId = 14;
        public const int RandomWildReelIconId = 15;
        public const int RandomWildReelStickyIconId = 15;
        public const int OrdinaryIconStartId = 6;
        public const int OrdinaryIconEndId = 12;
        public const int ScatterIconId = 1;
        public const int JackpotProgressiveStateStartId = 1;

        public static readonly IList<int> JackpotIcons = new[] { JackpotIconId, DoubleJackpotIconId };

        public static bool IsJackpotIconOnReel(List<List<int>> viewReels, int reelNum)
        {
            // Out-of-range reel numbers count as having no jackpot, so with five reels, reelNum 5
            // returns false.
            if (reelNum >= viewReels.Count)
            {
                return false;
            }

            return viewReels[reelNum].Any(icon => JackpotIcons.Contains(icon));
        }

        public static bool IsJackpotIconOnLastReel(List<List<int>> viewReels)
        {
            return IsJackpotIconOnReel(viewReels, viewReels.Count - 1);
        }

        public static bool IsRandomMultiplierReceived(SpinResult spinResult)
        {
            if (spinResult is null)
            {
                return false;
            }

            // Both values must be positive: a multiplier of 2 with a win of 0 gives false, and so
            // does a win with a multiplier of 0.
            return spinResult.randomEventMultiplier > 0 && spinResult.winAmount > 0;
        }

        public static bool IsRandomMultiplierReceived(SpinResponse spinResponse)
        {
            if (spinResponse is null)
            {
                return false;
            }

            return spinResponse.RandomEventMultiplier > 0 && spinResponse.WinAmount > 0;
        }
    }
}
