using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot141
{
    /// <summary>
    /// Custom config of slot 141. Delays are in milliseconds: the wait before the first engine
    /// stops when a wild reel lands, the reel stop delay after a jackpot icon, and the pause after
    /// the last reel when it holds a jackpot icon. Multipliers gives the free-spin multiplier of
    /// each wheel of fortune choice. Keys are camelCase; a missing key keeps the default.
    /// </summary>
    public class Slot141Config : ICustomGameConfig
    {
        public int WildReelStopDelay { get; private set; }

        public int JackpotAnticipationReelStopDelay { get; private set; }

        public int SlotAfterStopDelay { get; private set; }

        public int[] Multipliers { get; private set; } = new int[0];

        public void Load(JObject json)
        {
            WildReelStopDelay = json.ReadInt("wildReelStopDelay", WildReelStopDelay);
            JackpotAnticipationReelStopDelay = json.ReadInt("jackpotAnticipationReelStopDelay", JackpotAnticipationReelStopDelay);
            SlotAfterStopDelay = json.ReadInt("slotAfterStopDelay", SlotAfterStopDelay);
            Multipliers = json.ReadArray("multipliers", Multipliers);
        }
    }
}
