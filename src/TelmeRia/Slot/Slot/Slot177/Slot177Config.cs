/*
 * Loads Slot177 settings. After the Slot134 fields it reads the jackpot shift duration and
 * counting delta for IJackpotConfig, defaulting to 250 and 100 when those keys are absent.
 */
using TelmeRia.Slot.Slot.Slot134;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot177
{
    public class Slot177Config : Slot134Config, IJackpotConfig
    {
        public int JackpotShiftDuration { get; private set; }
        public int JackpotCountingDelta { get; private set; }

        public override void Load(JObject json)
        {
            base.Load(json);
            JackpotShiftDuration = JsonUtils.ReadInt(json, "jackpotShiftDuration", 250);
            JackpotCountingDelta = JsonUtils.ReadInt(json, "jackpotCountingDelta", 100);
        }
    }
}
