using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// Settings of slot 262: the jackpot settings of the base class and the sections regular,
    /// respins (which also holds the scatter popup and pot settings), switcher, multipliers,
    /// randomReels and smartFakeReels. A missing section keeps its defaults.
    /// </summary>
    public class Slot262Config : Slot125JackpotConfig
    {
        public Slot262RegularConfig Regular { get; private set; } = new Slot262RegularConfig();

        public Slot262RespinsConfig Respins { get; private set; } = new Slot262RespinsConfig();

        public Slot262SwitcherConfig Switcher { get; private set; } = new Slot262SwitcherConfig();

        public Slot262MultipliersConfig Multipliers { get; private set; } = new Slot262MultipliersConfig();

        public Slot262RandomReelsConfig RandomReels { get; private set; } = new Slot262RandomReelsConfig();

        public Slot262SmartFakeReelsConfig SmartFakeReels { get; private set; } = new Slot262SmartFakeReelsConfig();

        public override void Load(JObject json)
        {
            base.Load(json);
            Regular = json.ReadObject("regular", () => new Slot262RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot262RespinsConfig());
            Switcher = json.ReadObject("switcher", () => new Slot262SwitcherConfig());
            Multipliers = json.ReadObject("multipliers", () => new Slot262MultipliersConfig());
            RandomReels = json.ReadObject("randomReels", () => new Slot262RandomReelsConfig());
            SmartFakeReels = json.ReadObject("smartFakeReels", () => new Slot262SmartFakeReelsConfig());
        }
    }
}
