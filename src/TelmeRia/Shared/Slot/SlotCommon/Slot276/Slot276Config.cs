/*
 * Holds slot 276's settings as ten typed sections and loads each one from its own key of one JSON
 * object.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// Settings of slot 276: the regular game, free spins, flying icons, the progressive, each
    /// character's feature (Dracula, Frank, Cleo, the wolf man, the hunter) and which character
    /// each free spins mode shows. A missing section keeps its defaults.
    /// </summary>
    public class Slot276Config : ICustomGameConfig
    {
        /// <summary>
        /// Defaults stand until Load runs, and only Load can replace a section because the setters
        /// are private.
        /// </summary>
        public Slot276RegularConfig Regular { get; private set; } = new Slot276RegularConfig();

        public Slot276FreeSpinsConfig FreeSpins { get; private set; } = new Slot276FreeSpinsConfig();

        public Slot276FlyingConfig Flying { get; private set; } = new Slot276FlyingConfig();

        public Slot276ProgressiveConfig Progressive { get; private set; } = new Slot276ProgressiveConfig();

        /// <summary>
        /// Each character's feature has its own section under a camel-case key such as "dracula" or
        /// "wolfMan", and FsCharacters is read from "fsCharacters".
        /// </summary>
        public Slot276DraculaConfig Dracula { get; private set; } = new Slot276DraculaConfig();

        public Slot276FrankConfig Frank { get; private set; } = new Slot276FrankConfig();

        public Slot276CleoConfig Cleo { get; private set; } = new Slot276CleoConfig();

        public Slot276WolfManConfig WolfMan { get; private set; } = new Slot276WolfManConfig();

        public Slot276HunterConfig Hunter { get; private set; } = new Slot276HunterConfig();

        public Slot276FsCharactersConfig FsCharacters { get; private set; } = new Slot276FsCharactersConfig();

        public void Load(JObject json)
        {
            // All ten properties are reassigned on every call, each from ReadObject with the
            // lambda as its fallback. A second Load therefore replaces every section object rather
            // than updating the old ones, and no read depends on another.
            Regular = json.ReadObject("regular", () => new Slot276RegularConfig());
            FreeSpins = json.ReadObject("freeSpins", () => new Slot276FreeSpinsConfig());
            Flying = json.ReadObject("flying", () => new Slot276FlyingConfig());
            Progressive = json.ReadObject("progressive", () => new Slot276ProgressiveConfig());
            Dracula = json.ReadObject("dracula", () => new Slot276DraculaConfig());
            Frank = json.ReadObject("frank", () => new Slot276FrankConfig());
            Cleo = json.ReadObject("cleo", () => new Slot276CleoConfig());
            WolfMan = json.ReadObject("wolfMan", () => new Slot276WolfManConfig());
            Hunter = json.ReadObject("hunter", () => new Slot276HunterConfig());
            FsCharacters = json.ReadObject("fsCharacters", () => new Slot276FsCharactersConfig());
        }
    }
}
