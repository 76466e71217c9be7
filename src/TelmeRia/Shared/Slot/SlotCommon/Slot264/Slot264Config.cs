/*
 * Holds slot 264's settings as nine typed sections and fills them from one JSON object, with Load
 * reading each section from its own key.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// Settings of slot 264, two regular grids whose rows turn into respin engines: one section
    /// for each part of the game. A missing section keeps its defaults.
    /// </summary>
    public class Slot264Config : ICustomGameConfig
    {
        /// <summary>
        /// Each section starts as a default instance and has a private setter, so outside code
        /// reads the sections but only Load replaces them.
        /// </summary>
        public Slot264RegularConfig Regular { get; private set; } = new Slot264RegularConfig();

        public Slot264RespinsConfig Respins { get; private set; } = new Slot264RespinsConfig();

        /// <summary>
        /// These three sections reuse slot 262's config types, so a change to those types affects
        /// both slots.
        /// </summary>
        public Slot262RandomReelsConfig RandomReels { get; private set; } = new Slot262RandomReelsConfig();

        public Slot262SmartFakeReelsConfig SmartFakeReels { get; private set; } = new Slot262SmartFakeReelsConfig();

        /// <summary>
        /// The property name and the JSON key differ here: this section is read from
        /// "jackpotPanel", and "jackpotIcons" and "scatterWin" below likewise drop the Config
        /// suffix.
        /// </summary>
        public Slot264JackpotPanelConfig JackpotPanelConfig { get; private set; } = new Slot264JackpotPanelConfig();

        public Slot264JackpotIconsConfig JackpotIconsConfig { get; private set; } = new Slot264JackpotIconsConfig();

        public Slot264ScatterWinConfig ScatterWinConfig { get; private set; } = new Slot264ScatterWinConfig();

        public Slot264AnticipationMaxIconForWinConfig AnticipationMaxIconForWin { get; private set; } = new Slot264AnticipationMaxIconForWinConfig();

        public Slot262SwitcherConfig Switcher { get; private set; } = new Slot262SwitcherConfig();

        public void Load(JObject json)
        {
            // Every property is reassigned from what ReadObject returns for its key, with the
            // lambda supplying the fallback instance, so the initializers above matter only until
            // Load runs. No read depends on another, so the order of these lines is free.
            Regular = json.ReadObject("regular", () => new Slot264RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot264RespinsConfig());
            RandomReels = json.ReadObject("randomReels", () => new Slot262RandomReelsConfig());
            SmartFakeReels = json.ReadObject("smartFakeReels", () => new Slot262SmartFakeReelsConfig());
            JackpotPanelConfig = json.ReadObject("jackpotPanel", () => new Slot264JackpotPanelConfig());
            JackpotIconsConfig = json.ReadObject("jackpotIcons", () => new Slot264JackpotIconsConfig());
            ScatterWinConfig = json.ReadObject("scatterWin", () => new Slot264ScatterWinConfig());
            AnticipationMaxIconForWin = json.ReadObject("anticipationMaxIconForWin", () => new Slot264AnticipationMaxIconForWinConfig());
            Switcher = json.ReadObject("switcher", () => new Slot262SwitcherConfig());
        }
    }
}
