using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Bonus
{
    /// <summary>
    /// The super bonus of slot 277: the bonus room id that starts super free spins, the sector
    /// state of each count-feature point, and the count shown when the response has none.
    /// </summary>
    public class Slot277BonusConfig
    {
        public int SuperFreeSpinBonusId { get; set; }
        public IDictionary<int, string> SectorMappings { get; set; } = new Dictionary<int, string>();
        public int DefaultFreeSpinsToSuperBonusCount { get; set; }
    }
}
