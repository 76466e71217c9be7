/*
 * Fixed numbers for this game: a 5-reel by 3-row view, 50 win lines, one regular engine, and the
 * game stages treated as regular free spins.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot223
{
    public static class Slot223Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 3;
        public const int WinLinesCount = 50;

        public const int RegularEngineIndex = 0;

        public const int RegularFreeSpinsGameStage = 0;
        /// <summary>
        /// This reads Tier0GameStage before its declaration, which is fine because it is a const,
        /// so the list is {0, 1}.
        /// </summary>
        public static readonly IReadOnlyList<int> RegularFreeSpinsModeId = new List<int> {RegularFreeSpinsGameStage, Tier0GameStage};
        public const int Tier0GameStage = 1;

        public const int ScatterIconId = 1;
    }
}
