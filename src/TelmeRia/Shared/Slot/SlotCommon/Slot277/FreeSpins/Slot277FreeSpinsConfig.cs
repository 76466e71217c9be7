using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins
{
    /// <summary>
    /// The free spins of slot 277: their engine, the mode ids of the four packs (wins, spins, wilds,
    /// boxes), the settings of each free-spin type, the fake reels of each wilds count, the
    /// counters shown when the response has none, and the nodes of the top panel.
    /// </summary>
    public class Slot277FreeSpinsConfig
    {
        public int EngineIndex { get; set; }

        public int DefaultFreeSpinModeId { get; set; }
        public int FreeSpinsWinsPackId { get; set; }
        public int FreeSpinsSpinsPackId { get; set; }
        public int FreeSpinsWildsPackId { get; set; }
        public int FreeSpinsBoxesPackId { get; set; }

        public IList<Slot277FreeSpinsType> FreeSpinsTypes { get; set; } = new List<Slot277FreeSpinsType>();
        public IList<Slot277WildPackFakeReels> WildPackFakeReels { get; set; } = new List<Slot277WildPackFakeReels>();

        /// <summary>
        /// The icons the free-spin reels are filled with at random when free spins start.
        /// </summary>
        public Range FreeSpinsDefaultIconsRange { get; set; } = new Range();

        /// <summary>
        /// The box icons, which carry cash.
        /// </summary>
        public int[] BoxesIndexes { get; set; } = new int[0];

        public int DefaultFreeSpinCounterValue { get; set; }
        public int DefaultWildsCounterValue { get; set; }

        public string TopPanelNodeId { get; set; }
        public string TotalWinFieldId { get; set; }
        public string CurrentSpinsCounterId { get; set; }
        public string CurrentMultiplierId { get; set; }
        public string TotalBetNodeId { get; set; }
        public string WildsCounterNodeId { get; set; }
    }
}
