using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Components.LandingAnimator;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot238.Config
{
    /// <summary>
    /// Settings of slot 238: the icons of each landing group. With no such key the groups stay
    /// empty.
    /// </summary>
    public class Slot238Config : ICustomGameConfig, ILandingIconsConfig
    {
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; private set; } = new Dictionary<LandingIconType, IList<int>>();

        public void Load(JObject json)
        {
            LandingIcons = json.ReadDictionary("LandingIcons", new Dictionary<LandingIconType, IList<int>>());
        }
    }
}
