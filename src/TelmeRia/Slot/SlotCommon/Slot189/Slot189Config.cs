/*
 * Holds one slot game's settings. The base jackpot settings come first, then regular, respins and
 * progressive sections. Each section starts as a default instance and is replaced when Load reads
 * it from JSON.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot189
{
    public class Slot189Config : Slot125JackpotConfig
    {
        public Slot189RegularConfig Regular { get; private set; } = new Slot189RegularConfig();

        public Slot189RespinsConfig Respins { get; private set; } = new Slot189RespinsConfig();

        public Slot189ProgressiveConfig Progressive { get; private set; } = new Slot189ProgressiveConfig();
        public override void Load(JObject json)
        {
            base.Load(json);

            // Each section is read from its own lowercase key, and ReadObject is given a factory
            // that builds a fresh default instance.
            Regular = json.ReadObject("regular", () => new Slot189RegularConfig());
            Respins = json.ReadObject("respins", () => new Slot189RespinsConfig());
            Progressive = json.ReadObject("progressive", () => new Slot189ProgressiveConfig());
        }
    }
}
