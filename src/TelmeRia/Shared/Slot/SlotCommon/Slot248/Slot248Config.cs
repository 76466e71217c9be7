using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot248
{
    /// <summary>
    /// Settings of slot 248: the train's carriage values, one list for the free spins and one for
    /// the re-spins ("freeSpins", "reSpins"; empty when missing).
    /// </summary>
    public class Slot248Config : ICustomGameConfig, ITrainCarriages
    {
        public IReadOnlyList<int> FreeSpins { get; private set; } = new int[0];

        public IReadOnlyList<int> ReSpins { get; private set; } = new int[0];

        public void Load(JObject json)
        {
            FreeSpins = json.ReadArray("freeSpins", new int[0]);
            ReSpins = json.ReadArray("reSpins", new int[0]);
        }
    }
}
