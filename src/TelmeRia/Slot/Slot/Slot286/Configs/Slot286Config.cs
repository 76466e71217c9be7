/*
 * Custom game config for this slot with four sections. Each section starts as a fresh instance and
 * is replaced in Load by the JSON object under its key.
 */
using TelmeRia.Slot.Slot.Slot286.Jackpot;
using TelmeRia.Slot.Slot.Slot286.JackpotProgression;
using TelmeRia.Slot.Slot.Slot286.Progressive;
using TelmeRia.Slot.Slot.Slot286.Switcher;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot286.Configs
{
    public class Slot286Config : ICustomGameConfig
    {
        public Slot286ProgressiveConfig Chest { get; private set; } = new Slot286ProgressiveConfig();
        public Slot286JackpotConfig Jackpot { get; private set; } = new Slot286JackpotConfig();
        public Slot286SwitcherConfig Switcher { get; private set; } = new Slot286SwitcherConfig();
        public Slot286JackpotProgressionConfig JackpotProgression { get; private set; } = new Slot286JackpotProgressionConfig();

        /// <summary>
        /// Each section is read on its own, with a factory that gives a new default. The private
        /// setters mean only construction and Load change the sections.
        /// </summary>
        public void Load(JObject json)
        {
            Chest = json.ReadObject("chest", () => new Slot286ProgressiveConfig());
            Jackpot = json.ReadObject("jackpot", () => new Slot286JackpotConfig());
            Switcher = json.ReadObject("switcher", () => new Slot286SwitcherConfig());
            JackpotProgression = json.ReadObject("jackpotProgression", () => new Slot286JackpotProgressionConfig());
        }
    }
}
