/*
 * Extends the base jackpot config with bonus game, multiplier feature and expanding wild sections.
 * Each starts as a default instance and is replaced in Load, which reads the base settings first
 * and then each section from its camel-case key.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot211
{
    public class Slot211Config : Slot125JackpotConfig
    {
        public Slot211BonusGameConfig BonusGame { get; private set; } = new Slot211BonusGameConfig();

        public Slot211MultiplierFeatureConfig MultiplierFeature { get; private set; } = new Slot211MultiplierFeatureConfig();
        
        public Slot211ExpandingWildConfig ExpandingWild { get; private set; } = new Slot211ExpandingWildConfig();

        public override void Load(JObject json)
        {
            // The base settings are read before the three sections.
            base.Load(json);
            BonusGame = json.ReadObject("bonusGame", () => new Slot211BonusGameConfig());
            MultiplierFeature = json.ReadObject("multiplierFeature", () => new Slot211MultiplierFeatureConfig());
            ExpandingWild = json.ReadObject("expandingWild", () => new Slot211ExpandingWildConfig());
        }
    } 
}
