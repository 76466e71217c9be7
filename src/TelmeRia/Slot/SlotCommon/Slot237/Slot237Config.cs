/*
 * Extends the base jackpot config with slot, chest and key indicator sections. Chest and key
 * indicator are exposed through interfaces so other games can reuse them. Load reads the base
 * settings first and then replaces each section from its own key.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    public class Slot237Config : Slot125JackpotConfig
    {
        public Slot237SlotConfig Slot { get; private set; } = new Slot237SlotConfig();
        
        public ISlot237ChestConfig Chest { get; private set; } = new Slot237ChestConfig();

        public ISlot237KeyIndicatorConfig KeyIndicator { get; private set; } = new Slot237KeyIndicatorConfig();
        
        public override void Load(JObject json)
        {
            base.Load(json);

            Slot = json.ReadObject("slot", () => new Slot237SlotConfig());
            // The factories build the concrete classes, while Chest and KeyIndicator expose only
            // their interfaces.
            Chest = json.ReadObject("chest", () => new Slot237ChestConfig());
            KeyIndicator = json.ReadObject("keyIndicator", () => new Slot237KeyIndicatorConfig());
        }
    }
}
