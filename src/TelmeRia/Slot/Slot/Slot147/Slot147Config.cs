/*
 * Adds three integer settings to the inherited jackpot configuration, read from JSON through
 * JsonUtils.ReadInt with 8000, 50 and 10 passed as the fallback arguments.
 */
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot147
{
    public class Slot147Config : Slot125JackpotConfig
    {
        public int RandomTextsInterval { get; private set; }
        public int GoodFortuneProbability { get; private set; }
        public int GoodFortuneMinimalWinMultiplier { get; private set; }

        public override void Load(JObject json)
        {
            // The base load runs first, so the inherited jackpot settings are filled in before the
            // three settings added here.
            base.Load(json);
            RandomTextsInterval = JsonUtils.ReadInt(json, "randomTextsInterval", 8000);
            GoodFortuneProbability = JsonUtils.ReadInt(json, "goodFortuneProbability", 50);
            GoodFortuneMinimalWinMultiplier = JsonUtils.ReadInt(json, "goodFortuneMinimalWinMultiplier", 10);
        }
    }
}
