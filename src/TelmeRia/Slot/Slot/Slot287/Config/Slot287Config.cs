using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// Settings of slot 287, in the sections "common", "icons", "respins", "switcher" and "jackpot"
    /// of its custom config; the container hands each section out on its own. A missing section
    /// keeps its empty settings.
    /// </summary>
    public class Slot287Config : ICustomGameConfig
    {
        public Slot287CommonConfig Common { get; private set; } = new Slot287CommonConfig();

        public Slot287IconsConfig Icons { get; private set; } = new Slot287IconsConfig();

        public Slot287RespinsConfig Respins { get; private set; } = new Slot287RespinsConfig();

        public Slot287SwitcherConfig Switcher { get; private set; } = new Slot287SwitcherConfig();

        public Slot287JackpotConfig Jackpot { get; private set; } = new Slot287JackpotConfig();

        public void Load(JObject json)
        {
            Common = json.ReadObject("common", () => new Slot287CommonConfig());
            Icons = json.ReadObject("icons", () => new Slot287IconsConfig());
            Respins = json.ReadObject("respins", () => new Slot287RespinsConfig());
            Switcher = json.ReadObject("switcher", () => new Slot287SwitcherConfig());
            Jackpot = json.ReadObject("jackpot", () => new Slot287JackpotConfig());
        }
    }
}
