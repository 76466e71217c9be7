using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot141
{
    /// <summary>
    /// Icon ids follow the server's numbering for this machine. The four scatters are the icons the
    /// regular engines animate on landing (0, 1, 18 and 19); a scatter's id is also the minigame id
    /// it starts. The bonus, free-spins, jackpot and fake ids are Slot134's (the machine whose
    /// config and wheel of fortune this one extends).
    /// </summary>
    public static class Slot141Constants
    {
        public const int BonusScatterIndex = 0;
        public const int FreeSpinsScatterIndex = 1;
        /// <summary>
        /// Starts the walking wild; left off the reels at the two lowest denominations.
        /// </summary>
        public const int AutoSpinScatterIndex = 18;
        /// <summary>
        /// Left off the reels at the lowest denomination.
        /// </summary>
        public const int RespinScatterIndex = 19;

        /// <summary>
        /// Win lines of one 5x3 engine.
        /// </summary>
        public const int PayLinesInEngine = 50;

        /// <summary>
        /// Engines 0 and 1 are the regular grids, 2 to 5 the free-spin grids.
        /// </summary>
        public static readonly IList<int> RegularSpinEngines = new[] { 0, 1 };

        public static readonly IList<int> ScatterIcons = new[]
        {
            BonusScatterIndex, FreeSpinsScatterIndex, AutoSpinScatterIndex, RespinScatterIndex
        };

        public static readonly IList<int> JackpotIconIds = new[] { 13 };

        /// <summary>
        /// Placeholder ids from the server, swapped for random low icons before display.
        /// </summary>
        public static readonly IList<int> ServerFakeIcons = new[] { 14, 22, 41, 42, 43, 44, 45, 46, 47, 48 };

        /// <summary>
        /// The free-spins scatter opens the wheel of fortune, which picks the free spins multiplier.
        /// </summary>
        public static readonly List<int> Minigames = new List<int> { FreeSpinsScatterIndex };
    }
}
