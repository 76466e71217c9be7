using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// Settings of slot 252, in the sections "regular", "respins" and "switcher" of its custom config.
    /// A missing section keeps its empty settings. The jackpot counters' timing (keys
    /// "jackpotShiftDuration" and "jackpotCountingDelta") defaults as in the other multi-engine
    /// machines' configs (Slot263, Slot170): 250 and 100.
    /// </summary>
    public class Slot252Config : ICustomGameConfig, IJackpotConfig
    {
        public Slot252RegularConfig Regular { get; private set; } = new Slot252RegularConfig();

        public Slot252RespinsConfig Respins { get; private set; } = new Slot252RespinsConfig();

        public Slot252SlotSwitcherConfig Switcher { get; private set; } = new Slot252SlotSwitcherConfig();

        public int JackpotShiftDuration { get; private set; } = 250;

        public int JackpotCountingDelta { get; private set; } = 100;

        public void Load(JObject json)
        {
            Regular = json.ReadObject("regular", () => new Slot252RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot252RespinsConfig());
            Switcher = json.ReadObject("switcher", () => new Slot252SlotSwitcherConfig());
            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", JackpotShiftDuration);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", JackpotCountingDelta);
        }
    }
}
