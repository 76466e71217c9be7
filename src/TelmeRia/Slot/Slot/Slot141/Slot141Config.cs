using TelmeRia.Slot.Slot.Slot134;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot141
{
    /// <summary>
    /// Custom config of slot 141: the jackpot and wheel of fortune settings of slot 134, the wait
    /// in milliseconds before the first engine stops when a wild reel lands, and the free-spin
    /// multiplier of each wheel of fortune choice. Keys are camelCase; a missing key keeps the
    /// default.
    /// </summary>
    public class Slot141Config : Slot134Config
    {
        public int WildReelStopDelay { get; private set; }

        public int[] Multipliers { get; private set; } = new int[0];

        public override void Load(JObject json)
        {
            base.Load(json);
            WildReelStopDelay = json.ReadInt("wildReelStopDelay", WildReelStopDelay);
            Multipliers = json.ReadArray("multipliers", Multipliers);
        }
    }
}
