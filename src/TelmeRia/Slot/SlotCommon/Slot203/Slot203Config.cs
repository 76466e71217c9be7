/*
 * Extends the base jackpot config with one free-spins section, read from the "freeSpins" key after
 * the base settings load; a default instance stands until then.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot203
{
    public class Slot203Config : Slot125JackpotConfig
    {
        public Slot203FreeSpinsConfig FreeSpins { get; private set; } = new Slot203FreeSpinsConfig();

        public override void Load(JObject json)
        {
            base.Load(json);

            FreeSpins = json.ReadObject("freeSpins", () => new Slot203FreeSpinsConfig());
        }
    }
}
