/*
 * Fixed layout and identifier values for this machine: a 5-reel, 3-row grid with 50 win lines, the
 * regular engine index, the scatter icon id and the progressive jackpot ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot211
{
    public static class Slot211Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 3;
        public const int WinLinesCount = 50;
        public const int RegularEngineIndex = 0;
        public const int ScatterIconId = 1;
        public const string MultiplierXName = "x";
        public static readonly IList<int> JackpotProgressiveIds = new[] {1, 2, 3, 4};
    }
}
