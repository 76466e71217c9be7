/*
 * Reads slot 134's jackpot, timing and coin-multiplier settings from a JSON object. Any key the
 * JSON lacks falls back to the built-in default given beside it.
 */
using TelmeRia.Slot.Slot.Slot134.Scatter;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;

namespace TelmeRia.Slot.Slot.Slot134
{
    public class Slot134Config : JackpotConfig, ICustomGameConfig, IWheelOfFortuneConfig
    {
        public float[] CoinsMultipliers { get; protected set; }

        public virtual void Load(JObject json)
        {
            JackpotMinimumIconsToWin = json.ReadInt("jackpotMinimumIconsToWin", 5);
            // The default array allows 3, 2, 1, 1 and 2 jackpot icons, by index.
            MaxJackpotsOnReels = json.ReadArray("maxJackpotsOnReels", () => new[]{3, 2, 1, 1, 2});
            JackpotAnticipationReelStopDelay = json.ReadInt("jackpotAnticipationReelStopDelay", 2500);
            SlotAfterStopDelay = json.ReadInt("slotAfterStopDelay", 500);

            // The default is eight multipliers, 5 through 12.
            CoinsMultipliers = json.ReadArray("coinsMultipliers", () => new[] { 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f });
        }
    }
}
