/*
 * Reads this game's custom settings from a JSON object: the wheel config, landing icon lists keyed
 * by landing icon type, and the button multiplier list. Load assigns all three properties, so
 * anything set before it, including the empty dictionary initializer, is replaced.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Slot.Slot249.Wheel;
using TelmeRia.Slot.Slot.Slot249.FeatureBet;
using TelmeRia.Shared.Slot.Config.NRE;

namespace TelmeRia.Slot.Slot.Slot249
{
    public class Slot249CustomConfig : ICustomGameConfig, ILandingIconsConfig
    {
        public Slot249WheelConfig WheelConfig { get; private set; }
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } = new Dictionary<LandingIconType, IList<int>>();
        public Slot249ButtonMultiplier ButtonMultiplierList { get; private set; }

        public void Load(JObject json)
        {            
            // The lambda hands ReadObject a factory for a new Slot249WheelConfig, in the same way
            // as the button multiplier read below.
            WheelConfig = json.ReadObject<Slot249WheelConfig>("WheelConfig", () => new Slot249WheelConfig());

            // Unlike the two ReadObject calls, this read passes no factory.
            LandingIcons = json.ReadDictionary<LandingIconType, IList<int>>("LandingIcons");
            ButtonMultiplierList = json.ReadObject<Slot249ButtonMultiplier>("ButtonMultiplierList", () => new Slot249ButtonMultiplier());
        }
    }
}
