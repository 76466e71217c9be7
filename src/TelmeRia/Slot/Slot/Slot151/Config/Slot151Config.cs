/*
 * Reads two durations from the game's custom JSON config, with 3000 for showItemDuration and 2000
 * for jackpotWinAnimationDuration as the defaults passed to ReadInt.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot151.Config
{
    public class Slot151Config : ICustomGameConfig
    {
        /// <summary>
        /// Slot151ScatterPopup waits this long before running its base final animation.
        /// </summary>
        public int ShowItemDuration { get; private set; }
        public int JackpotWinAnimationDuration { get; private set; }

        public void Load(JObject json)
        {
            ShowItemDuration = json.ReadInt("showItemDuration", 3000);
            JackpotWinAnimationDuration = json.ReadInt("jackpotWinAnimationDuration", 2000);
        }
    }
}
