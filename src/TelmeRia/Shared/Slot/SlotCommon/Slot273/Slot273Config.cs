/*
 * Holds the settings of slot 273 as eight typed sections and fills them from one JSON object in
 * Load.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273
{
    /// <summary>
    /// Settings of slot 273 (and of slot 281, built on it), one section for each part of the game.
    /// A missing section keeps its defaults.
    /// </summary>
    public class Slot273Config : ICustomGameConfig
    {
        /// <summary>
        /// Sections start as default instances, and the private setters leave Load as the only
        /// place that replaces them.
        /// </summary>
        public Slot273RegularConfig Regular { get; private set; } = new Slot273RegularConfig();

        public Slot273FreeSpinsConfig FreeSpins { get; private set; } = new Slot273FreeSpinsConfig();

        /// <summary>
        /// The JSON keys keep the Config suffix of the property names: this one is
        /// "fakeReelConfig", and the jackpot, jackpot panel and chest sections follow the same
        /// pattern. Renaming a property does not change its key.
        /// </summary>
        public Slot273FakeReelConfig FakeReelConfig { get; private set; } = new Slot273FakeReelConfig();

        public Slot273ScatterGameConfig ScatterGame { get; private set; } = new Slot273ScatterGameConfig();

        public Slot273SwitcherConfig Switcher { get; private set; } = new Slot273SwitcherConfig();

        public Slot273JackpotConfig JackpotConfig { get; private set; } = new Slot273JackpotConfig();

        public Slot273JackpotPanelConfig JackpotPanelConfig { get; private set; } = new Slot273JackpotPanelConfig();

        public Slot273ChestConfig ChestConfig { get; private set; } = new Slot273ChestConfig();

        public void Load(JObject json)
        {
            // Each property is reassigned from ReadObject's result for its key, with the lambda as
            // the fallback. A second Load therefore replaces every section object instead of
            // updating the old ones, and no read depends on another.
            Regular = json.ReadObject("regular", () => new Slot273RegularConfig());
            FreeSpins = json.ReadObject("freeSpins", () => new Slot273FreeSpinsConfig());
            FakeReelConfig = json.ReadObject("fakeReelConfig", () => new Slot273FakeReelConfig());
            ScatterGame = json.ReadObject("scatterGame", () => new Slot273ScatterGameConfig());
            Switcher = json.ReadObject("switcher", () => new Slot273SwitcherConfig());
            JackpotConfig = json.ReadObject("jackpotConfig", () => new Slot273JackpotConfig());
            JackpotPanelConfig = json.ReadObject("jackpotPanelConfig", () => new Slot273JackpotPanelConfig());
            ChestConfig = json.ReadObject("chestConfig", () => new Slot273ChestConfig());
        }
    }
}
