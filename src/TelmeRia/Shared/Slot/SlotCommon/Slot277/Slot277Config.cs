/*
 * Holds slot 277's settings as eight typed sections, each loaded by Load from its own key of one
 * JSON object.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Bonus;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Scatter;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277
{
    /// <summary>
    /// Settings of slot 277, one section for each part of the game. A missing section keeps its
    /// defaults.
    /// </summary>
    public class Slot277Config : ICustomGameConfig
    {
        /// <summary>
        /// Sections begin as defaults and, because the setters are private, change only through
        /// Load.
        /// </summary>
        public Slot277RegularConfig Regular { get; private set; } = new Slot277RegularConfig();

        public Slot277ProgressConfig Progress { get; private set; } = new Slot277ProgressConfig();

        public Slot277JackpotConfig Jackpot { get; private set; } = new Slot277JackpotConfig();

        /// <summary>
        /// The JSON key is "slotSwitcher", matching the property name. The Scatter section below is
        /// read from "scatter" even though its type is Slot277ScatterGameConfig.
        /// </summary>
        public Slot277SlotSwitcherConfig SlotSwitcher { get; private set; } = new Slot277SlotSwitcherConfig();

        public Slot277FreeSpinsConfig FreeSpins { get; private set; } = new Slot277FreeSpinsConfig();

        public Slot277SuperFreeSpinsConfig SuperFreeSpins { get; private set; } = new Slot277SuperFreeSpinsConfig();

        public Slot277ScatterGameConfig Scatter { get; private set; } = new Slot277ScatterGameConfig();

        public Slot277BonusConfig Bonus { get; private set; } = new Slot277BonusConfig();

        public void Load(JObject json)
        {
            // Every property is reassigned from what ReadObject returns for its key, with the
            // lambda supplying the fallback instance, so the initializers above matter only until
            // Load runs. The reads are independent of each other, so their order is free.
            Regular = json.ReadObject("regular", () => new Slot277RegularConfig());
            Progress = json.ReadObject("progress", () => new Slot277ProgressConfig());
            Jackpot = json.ReadObject("jackpot", () => new Slot277JackpotConfig());
            SlotSwitcher = json.ReadObject("slotSwitcher", () => new Slot277SlotSwitcherConfig());
            FreeSpins = json.ReadObject("freeSpins", () => new Slot277FreeSpinsConfig());
            SuperFreeSpins = json.ReadObject("superFreeSpins", () => new Slot277SuperFreeSpinsConfig());
            Scatter = json.ReadObject("scatter", () => new Slot277ScatterGameConfig());
            Bonus = json.ReadObject("bonus", () => new Slot277BonusConfig());
        }
    }
}
