/*
 * Extends the base jackpot config with wheel, fast cash and random wild sections. Each section
 * starts as a default instance and is replaced in Load after the base settings are read.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot196
{
    public class Slot196Config : Slot125JackpotConfig
    {
        public Slot196WheelsConfig Wheels { get; private set; } = new Slot196WheelsConfig();

        public Slot196FastCashConfig FastCash { get; private set; } = new Slot196FastCashConfig();

        public Slot196RandomWildConfig RandomWild { get; private set; } = new Slot196RandomWildConfig();

        public override void Load(JObject json)
        {
            base.Load(json);
            
            Wheels = json.ReadObject("wheels", () => new Slot196WheelsConfig());
            // FastCash is read from the "icons" key, not from a key named after the property.
            FastCash = json.ReadObject("icons", () => new Slot196FastCashConfig());
            RandomWild = json.ReadObject("randomWild", () => new Slot196RandomWildConfig());
        }
    }
}
