using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// Custom config of slot 236 (and 243, which loads its own id with the same wiring): the two
    /// counter ids, the sumo icons, the random wild icon, the win index of each game stage, the
    /// sumo's step delay and the landing icons, read like Slot221's custom config (keys named as
    /// the properties). A missing key keeps the property's default.
    /// </summary>
    public class Slot236SlotConfig : ICustomGameConfig, ISlot236Config, ILandingIconsConfig
    {
        public string FreeSpinsCounterId { get; private set; }
        public string WildsCounterId { get; private set; }
        public IList<int> SumoIconIds { get; private set; } = new List<int>();
        public int RandomWildIconId { get; private set; }
        public IDictionary<int, int> SumoIconsWinIndexes { get; private set; } = new Dictionary<int, int>();
        public int SumoStepDelay { get; private set; }
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } = new Dictionary<LandingIconType, IList<int>>();

        public void Load(JObject json)
        {
            FreeSpinsCounterId = json.ReadObject("FreeSpinsCounterId", () => FreeSpinsCounterId);
            WildsCounterId = json.ReadObject("WildsCounterId", () => WildsCounterId);
            SumoIconIds = json.ReadArray("SumoIconIds", () => new int[0]);
            RandomWildIconId = json.ReadInt("RandomWildIconId", RandomWildIconId);
            SumoIconsWinIndexes = json.ReadDictionary("SumoIconsWinIndexes", new Dictionary<int, int>());
            SumoStepDelay = json.ReadInt("SumoStepDelay", SumoStepDelay);
            LandingIcons = json.ReadDictionary("LandingIcons", new Dictionary<LandingIconType, IList<int>>());
        }
    }
}
