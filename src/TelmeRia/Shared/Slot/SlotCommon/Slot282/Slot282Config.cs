using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot282
{
    /// <summary>
    /// Settings of slot 282: its regular game, its puzzle progress and its slot switcher, which is
    /// built as slot 277's. A missing section keeps its defaults.
    /// </summary>
    public class Slot282Config : ICustomGameConfig
    {
        public Slot282RegularConfig Regular { get; private set; } = new Slot282RegularConfig();

        public Slot282PuzzleConfig Puzzle { get; private set; } = new Slot282PuzzleConfig();

        public Slot277SlotSwitcherConfig SlotSwitcher { get; private set; } = new Slot277SlotSwitcherConfig();

        public void Load(JObject json)
        {
            Regular = json.ReadObject("regular", () => new Slot282RegularConfig());
            Puzzle = json.ReadObject("puzzle", () => new Slot282PuzzleConfig());
            SlotSwitcher = json.ReadObject("slotSwitcher", () => new Slot277SlotSwitcherConfig());
        }
    }
}
