using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot199
{
    /// <summary>
    /// The respins of slot 199: their engines and icons, the update icons (colour, line, wheel),
    /// the colour icon of each game stage, the active game zones of the regular game and of the
    /// two additional lines, and the game stages of each colour upgrade.
    /// </summary>
    public class Slot199ReSpinsConfig
    {
        public IList<int> ReSpinsEngineIndexes { get; set; } = new List<int>();

        public int RegularIconId { get; set; }
        public int RegularReSpinIconId { get; set; }
        public int EmptyIconId { get; set; }
        public int CardStaticIconId { get; set; }

        public int UpdateIconColorId { get; set; }

        /// <summary>
        /// Icons from this id up add a line; lower ids are plain icons.
        /// </summary>
        public int UpdateIconLineId { get; set; }
        public int WheelIconId { get; set; }
        public int AdditionalLineIndex { get; set; }

        /// <summary>
        /// The colour icon that replaces the regular icons at each game stage.
        /// </summary>
        public Dictionary<int, int> ReSpinModeColorIconsReplaceMapping { get; set; } = new Dictionary<int, int>();

        public int RegularActiveGameZone { get; set; }
        public int AdditionalLineFirstGameZone { get; set; }
        public int AdditionalLineSecondGameZone { get; set; }

        public int DefaultRegularGameStage { get; set; }
        public int DefaultReSpinsColorGameStage { get; set; }
        public int FirstUpdateColorGameStage { get; set; }
        public int SecondUpdateColorGameStage { get; set; }
        public int ThirdUpdateColorGameStage { get; set; }
    }
}
