/*
 * Holds the slot's tuning values read from JSON. Load reads each key with its own default: five
 * icons for a jackpot win, per-reel jackpot limits {3, 2, 1, 1, 2}, and delays of 2500, 200, 500
 * and 500. The setters are private, so only Load changes the values.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot113
{
    class Slot113Config : ICustomGameConfig
    {
        public int JackpotMinimumIconsToWin { get; private set; }
        public int[] MaxJackpotsOnReels { get; private set; }

        public float JackpotAnticipationReelStopDelay { get; private set; }
        public float RandomMultiplierReelStopDelay { get; private set; }
        public float RandomMultiplierWinShowTime { get; private set; }

        /// <summary>
        /// The action plan builder rounds this to whole milliseconds and uses it only when the last
        /// reel shows a jackpot icon.
        /// </summary>
        public float SlotAfterStopDelay { get; private set; }

        public void Load(JObject json)
        {
            JackpotMinimumIconsToWin = JsonUtils.ReadInt(json, "jackpotMinimumIconsToWin", 5);
            MaxJackpotsOnReels = JsonUtils.ReadArray<int>(json, "maxJackpotsOnReels", () => new[] { 3, 2, 1, 1, 2 });
            JackpotAnticipationReelStopDelay = JsonUtils.ReadFloat(json, "jackpotAnticipationReelStopDelay", 2500);
            RandomMultiplierReelStopDelay = JsonUtils.ReadFloat(json, "randomMultiplierReelStopDelay", 200);
            RandomMultiplierWinShowTime = JsonUtils.ReadFloat(json, "randomMultiplierWinShowTime", 500);
            SlotAfterStopDelay = JsonUtils.ReadFloat(json, "slotAfterStopDelay", 500);

        }
    }
}
