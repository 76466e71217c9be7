/*
 * One past contest win: the amount, the rank, the game subtypes and the contest's end timestamp.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Contests
{
    public class WinningHistoryItem
    {
        public double Amount { get; set; }
        public long ContestEndTs { get; set; }
        public List<int> GameSubType { get; set; }
        public int Rank { get; set; }
    }
}
