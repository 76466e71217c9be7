/*
 * Extends the Slot245 configuration with this slot's settings: anticipation timing, reel config,
 * expanded icon ids, wheel, free-spin icon replacement, respin empty icon and two anticipation
 * calculator configs. Defaults come from property initializers. Load runs the base loading first,
 * then reads each section from the JSON by key. Each read is given a factory that builds the same
 * default as the matching initializer.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot288.Wheel;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Slot.Slot.Slot288.Config.Anticipation;
using TelmeRia.Slot.Slot.Slot288.Config.Reel;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot288.Config
{
    public class Slot288CustomConfig : Slot245Config
    {
        public Slot288AnticipationConfig Anticipation { get; private set; } = new Slot288AnticipationConfig();
        public const string FreeSpinsAnticipationCalculatorConfigName = "FreeSpinsAnticipationCalculatorConfig";
        /// <summary>
        /// Free-spin anticipation defaults to icon count Range(2, 2) and reel indexes Range(1, 3).
        /// </summary>
        public AnticipationCalculatorConfig FreeSpinsAnticipationCalculatorConfig { get; private set; } = new AnticipationCalculatorConfig
        {
            IconCountLimit = new TelmeRia.Range(2, 2),
            ReelIndexLimit = new TelmeRia.Range(1, 3),
        };
        public const string ReSpinsAnticipationCalculatorConfigName = "ReSpinsAnticipationCalculatorConfig";
        /// <summary>
        /// Respin anticipation defaults are wider: icon count Range(2, 4) and reel indexes Range(0,
        /// 4).
        /// </summary>
        public AnticipationCalculatorConfig ReSpinsAnticipationCalculatorConfig { get; private set; } = new AnticipationCalculatorConfig
        {
            IconCountLimit = new TelmeRia.Range(2, 4),
            ReelIndexLimit = new TelmeRia.Range(0, 4),
        };

        public ISlot288ReelConfig ReelConfig { get; private set; } = new Slot288ReelConfig();

        /// <summary>
        /// Defaults to a single expanded icon id, 2.
        /// </summary>
        public List<int> ExpandedIcons { get; private set; } = new List<int> { 2 };
        public Slot288WheelConfig WheelConfig { get; set; } = new Slot288WheelConfig();
        public Slot288FreeSpinsConfig FreeSpinsLogicConfig { get; set; } = new Slot288FreeSpinsConfig();    
        public Slot288RespinsConfig RespinsLogicConfig { get; set; } = new Slot288RespinsConfig();

        public override void Load(JObject json)
        {
            // Runs first so the inherited settings are loaded before this slot's own sections.
            base.Load(json);
            Anticipation = json.ReadObject("anticipation", () => new Slot288AnticipationConfig());
            ReelConfig = json.ReadObject("reelConfig", () => new Slot288ReelConfig());
            ExpandedIcons = json.ReadObject("expandedIcons", () => new List<int> { 2 });
            WheelConfig = json.ReadObject("wheel",() => new Slot288WheelConfig());
            FreeSpinsLogicConfig = json.ReadObject("freeSpins", () => new Slot288FreeSpinsConfig());
            RespinsLogicConfig = json.ReadObject("reSpins", () => new Slot288RespinsConfig());

            // Only the free-spins calculator config is read here, under the key
            // "anticipationCalculator". ReSpinsAnticipationCalculatorConfig is not reassigned in
            // Load and keeps its initializer value.
            FreeSpinsAnticipationCalculatorConfig = json.ReadObject("anticipationCalculator", () => new AnticipationCalculatorConfig
            {
                IconCountLimit = new TelmeRia.Range(2, 2),
                ReelIndexLimit = new TelmeRia.Range(1, 3),
            });
        }
    }

    /// <summary>
    /// Default replacement pair for free spins: icon 1 and icon 56.
    /// </summary>
    public class Slot288FreeSpinsConfig
    {
        public int IconToReplace { get; set; } = 1;
        public int IconForWhichReplace { get; set; } = 56;
    }

    public class Slot288RespinsConfig
    {
        /// <summary>
        /// Respin empty-cell icon id, which defaults to 77.
        /// </summary>
        public int EmptyIconId { get; set; } = 77;
    }
}
