/*
 * Holds Slot261's game-specific settings: a sticky icon id and landing-icon groups read from JSON
 * in Load, plus fixed spin timing values and anticipation limits. Until Load runs, StickyIconId is
 * 0 and LandingIcons is null.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot261
{
    public class Slot261CustomConfig : ICustomGameConfig, ILandingIconsConfig, IAnticipationConfig
    {
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; }
        public int StickyIconId { get; private set; }

        /// <summary>
        /// These timing values are fixed in code; Load changes only StickyIconId and LandingIcons.
        /// </summary>
        public int SpinSpeed => 100;
        public int Duration => 1000;
        public int AccelerationDuration => 100;

        /// <summary>
        /// Created once per instance and bounds the anticipation calculator by icon count (2, 5)
        /// and reel index (0, 4).
        /// </summary>
        public AnticipationCalculatorConfig AnticipationCalculatorConfig { get; } = new AnticipationCalculatorConfig()
        {
            IconCountLimit = new Range(2, 5),
            ReelIndexLimit = new Range(0, 4)
        };

        public void Load(JObject json)
        {
            // The third argument, 20, is the value used when the JSON has no StickyIconId entry.
            StickyIconId = JsonUtils.ReadInt(json, "StickyIconId", 20);
            LandingIcons = JsonUtils.ReadDictionary<LandingIconType, IList<int>>(json, "LandingIcons");
        }
    }
}
