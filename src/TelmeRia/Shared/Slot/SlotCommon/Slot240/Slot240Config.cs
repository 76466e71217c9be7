using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot240
{
    /// <summary>
    /// Settings of slot 240: the reel sets its free spins spin on ("reelSets"; none when missing).
    /// </summary>
    public class Slot240Config : ICustomGameConfig, IReelSets
    {
        public ReelSet[] Sets { get; private set; } = new ReelSet[0];

        public void Load(JObject json)
        {
            Sets = json.ReadArray("reelSets", Sets);
        }
    }
}
