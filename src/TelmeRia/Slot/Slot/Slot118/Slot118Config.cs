using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot118
{
    /// <summary>
    /// Settings of slot 118 (and of the games that load its schema), from its custom config: the
    /// groups of icons that anticipate together ("mixedAnticipationIcons", the first icon of a group
    /// naming its sound) and the icons that play a landing animation
    /// ("mixedLandingAnimationIcons"). A missing key keeps no icons.
    /// </summary>
    public class Slot118Config : ICustomGameConfig
    {
        public int[][] MixedAnticipationIcons { get; private set; } = new int[0][];

        public int[] MixedLandingAnimationIcons { get; private set; } = new int[0];

        public void Load(JObject json)
        {
            MixedAnticipationIcons = json.ReadArray("mixedAnticipationIcons", () => new int[0][]);
            MixedLandingAnimationIcons = json.ReadArray("mixedLandingAnimationIcons", () => new int[0]);
        }
    }
}
