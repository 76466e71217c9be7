/*
 * Server-facing data: a bet with an id and value, the game feature kinds, and extra-win kinds,
 * each paired with a string by the Value attribute.
 */
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Core.ReelNetAPI
{
    /// <summary>
    /// A struct, so assigning or passing a Bet copies it.
    /// </summary>
    public struct Bet
    {
        public int Id;
        public long Value;
    }

    public enum GameFeatureType
    {
        Undefined = 0,
        Bet = 1,
        Line = 2,
        Multiplier = 3
    }

    public enum ExtraWinType
    {
        /// <summary>
        /// Numbers are explicit, so reordering members keeps their values; None pairs with
        /// Undefined rather than an upper-case string.
        /// </summary>
        [Value("Undefined")] None = 0,
        [Value("NORMAL")] Normal = 1,
        [Value("BIGWIN")] BigWin = 2,
        [Value("BIGWIN_AND_DUST")] BigWinAndDust = 3,
        [Value("MEGA_WIN")] MegaWin = 4,
        [Value("SUPER_WIN")] SuperWin = 5,
        [Value("FREE_XP_BIG_WIN")] FreeXpBigWin = 6,
        [Value("EPIC_WIN")] EpicWin = 7,
        [Value("RESPINS")] NewRespins = 8,
        [Value("NO_WIN")] NoWin = 9,
        [Value("BONUS")] Bonus = 10,
        [Value("FREE_SPINS")] FreeSpins = 11
    }
}
