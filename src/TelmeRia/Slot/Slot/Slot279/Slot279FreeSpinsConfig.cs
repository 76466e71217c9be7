/*
 * Free-spins settings read from JSON: two lists of reel indexes, both empty by default, and the
 * random wild icon id, which defaults to 15.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot279
{
    public class Slot279FreeSpinsConfig
    {
        public IList<int> SuperFreeSpinsWildReelIndexes { get; set; } = new List<int>();

        public IList<int> FreeSpinsWildReelIndexes { get; set; } = new List<int>();
        
        public int RandomWildIconId { get; set; } = 15;
    }
}
