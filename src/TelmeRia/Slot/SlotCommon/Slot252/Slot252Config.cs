using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// Settings of slot 252, in the sections "regular", "respins" and "switcher" of its custom config.
    /// A missing section keeps its empty settings.
    /// </summary>
    public class Slot252Config : ICustomGameConfig
    {
        public Slot252RegularConfig Regular { get; private set; } = new Slot252RegularConfig();

        public Slot252RespinsConfig Respins { get; private set; } = new Slot252RespinsConfig();

        public Slot252SlotSwitcherConfig Switcher { get; private set; } = new Slot252SlotSwitcherConfig();

        public void Load(JObject json)
        {
            Regular = json.ReadObject("regular", () => new Slot252RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot252RespinsConfig());
            Switcher = json.ReadObject("switcher", () => new Slot252SlotSwitcherConfig());
        }
    }
}
