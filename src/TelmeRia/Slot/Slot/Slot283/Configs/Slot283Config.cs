/*
 * Holds the game's custom settings: Load replaces each section with the object
 * JsonUtils.ReadObject builds from its key, and the initializers give every section an instance
 * before Load runs.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Slot.Slot.Slot283.FakeReels;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot283.Configs
{
    public class Slot283Config : ICustomGameConfig
    {                              
        public void Load(JObject json)
        {
            // Each key maps to one property, so the "freeSpins" object feeds FreeSpins; the lambda
            // is the factory handed to ReadObject for that section.
            Regular = JsonUtils.ReadObject(json, "regular", () => new Slot273RegularConfig());
            FreeSpins = JsonUtils.ReadObject(json, "freeSpins", () => new Slot273FreeSpinsConfig());
            ScatterGame = JsonUtils.ReadObject(json, "scatterGame", () => new Slot273ScatterGameConfig());
            Switcher = JsonUtils.ReadObject(json, "switcher", () => new Slot273SwitcherConfig());
            JackpotConfig = JsonUtils.ReadObject(json, "jackpotConfig", () => new Slot273JackpotConfig());
            // Only these two sections use Slot283 types; the rest reuse the shared Slot273 ones.
            SubstituteConfig = JsonUtils.ReadObject(json, "substituteConfig", () => new Slot283SubstituteConfig());
            FakeReelsConfig = JsonUtils.ReadObject(json, "fakeReelsConfig", () => new Slot283FakeReelsConfig());
        }

        /// <summary>
        /// The setters are private, so values change only through Load.
        /// </summary>
        public Slot273RegularConfig Regular { get; private set; } = new Slot273RegularConfig();
        public Slot273FreeSpinsConfig FreeSpins { get; private set; } = new Slot273FreeSpinsConfig();
        public Slot273ScatterGameConfig ScatterGame { get; private set; } = new Slot273ScatterGameConfig();       
        public Slot273SwitcherConfig Switcher { get; private set; } = new Slot273SwitcherConfig();
        /// <summary>
        /// Exposed through IJackpotConfig, so callers see only the interface while Load still
        /// stores a Slot273JackpotConfig.
        /// </summary>
        public IJackpotConfig JackpotConfig { get; private set; } = new Slot273JackpotConfig();
        public Slot283SubstituteConfig SubstituteConfig { get; private set; } = new Slot283SubstituteConfig();
        public Slot283FakeReelsConfig FakeReelsConfig { get; private set; } = new Slot283FakeReelsConfig();
    }
}
