using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// What one pick of a scatter mini game holds.
    /// </summary>
    public class ScatterInfoItem
    {
        public int id { get; set; }
        public double progressiveMultiplier { get; set; }
        public int freeSpinsMultiplier { get; set; }
        public int freeSpinCount { get; set; }
        public int reSpinCount { get; set; }
        public bool bonus { get; set; }
        public int betMultiplier { get; set; }
        public List<int> activeGameZones { get; set; }
    }
}
