/*
 * Holds the Slot177 icon, jackpot and sector ids, and the id groups built from them for scatter,
 * jackpot, landing and mini-game checks.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot177
{
    public class Slot177Constants
    {
        public const string PlatinumJackpotSectorStateId = "platinum";

        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int CommonRapidFireIconId = 12;
        public const int PlatinumRapidFireIconId = 13;
        public const int WheelOfFortuneIconId = 14;
        public const int CheatJackpotIconId = 15;
        public const int CheatBonusIconId = 16;

        public const int PlatinumJackpotId = 6;


        public const int SectorsCount = 16;
        public const int JackpotsCount = 6;

        /// <summary>
        /// Both the plain scatter and the wheel icon count as scatters, the same pair
        /// Slot177SlotParams registers.
        /// </summary>
        public static readonly int[] ScatterIconIds = {ScatterIconId, WheelOfFortuneIconId};
        public static readonly int[] JackpotIconIds = {CommonRapidFireIconId, PlatinumRapidFireIconId};
        /// <summary>
        /// The landing set is the two scatter ids plus both rapid fire ids.
        /// </summary>
        public static readonly int[] LandingIconIds = {ScatterIconId, CommonRapidFireIconId, PlatinumRapidFireIconId, WheelOfFortuneIconId};
        /// <summary>
        /// The wheel icon and the two cheat icons count as mini-games.
        /// </summary>
        public static readonly List<int> MiniGames = new List<int> {WheelOfFortuneIconId, CheatJackpotIconId, CheatBonusIconId};
    }
}
