/*
 * Describes one chest kind: its name, numeric type and rareness, the card types it holds, an ace
 * card count, and count beside total count.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Collectibles
{
    public class ChestInfo
    {
        public int AceCardCount { get; set; }
        public List<int> CardTypes { get; set; }
        public string Name { get; set; }
        public int Rareness { get; set; }
        public int Type { get; set; }
        public int Count { get; set; }
        public int TotalCount { get; set; }
    }
}
