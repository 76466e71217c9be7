using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// The regular game of slot 264: the size of one grid, the number of icon places of a grid's
    /// row of respin engines, the cash icons and the engines of the regular grids.
    /// </summary>
    public class Slot264RegularConfig
    {
        public int ReelCount { get; set; } = 5;

        public int LineCount { get; set; } = 3;

        public int GameFieldLength { get; set; } = 5;

        public IList<int> CashIconsIds { get; set; } = new List<int>();

        public IList<int> RegularEngineIndexList { get; set; } = new List<int> { 0, 1 };
    }
}
