/*
 * Holds the Slot256 game settings read from JSON: the cash, jackpot, landing and anticipation icon
 * lists, the cash icon map, the wild substitution map and anticipation timing. Load reads every
 * key. A missing icon list or CashIconsMap leaves that property null. The anticipation objects,
 * the wild map and the last-reel duration keep their current or default values instead.
 * Slot256SingleReelStopActionBuilder uses AnticipationIconIds and both anticipation durations to
 * time each reel stop.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.CashIcons;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256Config : ICustomGameConfig, ILandingIconsConfig, IMappedPaytableCashIconsConfig,
        ICashIconConfig
    {
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; }
        public IList<int> CashIconIds { get; private set; }
        public IDictionary<int, int> CashIconsMap { get; set; }
        public IList<int> JackpotIcons { get; private set; }
        public IList<int> AnticipationIconIds { get; private set; }

        public void Load(JObject json)
        {
            // A null default means an absent key sets the property to null, so code reading these
            // lists must handle null.
            CashIconIds = json.ReadArray("CashIconIds", (int[]) null);
            LandingIcons =
                json.ReadDictionary("LandingIcons", (Dictionary<LandingIconType, IList<int>>) null);
            CashIconsMap = json.ReadDictionary("CashIconsMap", (Dictionary<int, int>) null);
            JackpotIcons = json.ReadArray("JackpotIcons", (int[]) null);
            AnticipationIconIds = json.ReadArray("AnticipationIconIds", (int[]) null);
            // The default lambda returns the current object, so an absent key keeps the
            // initializer's values: icon count limit 2 to 4 and reel index limit 0 to 4.
            AnticipationCalculatorConfig = json.ReadObject("AnticipationCalculatorConfig",
                () => AnticipationCalculatorConfig);
            AnticipationConfig = json.ReadObject("AnticipationConfig",
                () => AnticipationConfig);
            // Like the anticipation objects, an absent key here keeps the current map, which
            // starts as the default {26→2, 27→2}.
            WildIconsSubstituteMap = json.ReadDictionary("WildIconsSubstituteMap",
                WildIconsSubstituteMap as Dictionary<int, int>);
            // The fallback of 6000 matches the property initializer, so the result is the same
            // whether or not the key is present.
            LastReelSpecialAnticipationDuration = json.ReadInt("LastReelSpecialAnticipationDuration",
                6000);
        }

        /// <summary>
        /// By default, icon ids 26 and 27 both map to 2.
        /// </summary>
        public IDictionary<int, int> WildIconsSubstituteMap { get; private set; } = new Dictionary<int, int>
        {
            {26, 2}, {27, 2}
        };

        public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; private set; } =
            new AnticipationCalculatorConfig
            {
                IconCountLimit = new Range(2, 4),
                ReelIndexLimit = new Range(0, 4)
            };

        public AnticipationConfig AnticipationConfig { get; private set; } = new AnticipationConfig
        {
            AccelerationDuration = 100,
            Duration = 1000,
            SpinSpeed = 100
        };

        /// <summary>
        /// Used in place of AnticipationConfig.Duration when the last reel is anticipated with an
        /// icon from AnticipationIconIds; with the defaults that is 6000 instead of 1000.
        /// </summary>
        public int LastReelSpecialAnticipationDuration { get; private set; } = 6000;
    }
}
