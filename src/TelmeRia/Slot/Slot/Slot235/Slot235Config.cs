/*
 * Holds the timing values and a monster id that the Slot235 game reads from its JSON config. Load
 * assigns every property, and the private setters leave them read-only to other code.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235Config : ICustomGameConfig
    {
        public int BeforeReelInFlamesDelay { get; private set; }
        public int BeforeStartPopupDelay { get; private set; }
        public int BoardAutoCloseDelay { get; private set; }
        public int ProlongedSpinDelay { get; private set; }
        public int DragonComingDelay { get; private set; }
        public int DragonFlyDelay { get; private set; }
        public int MageDelay { get; private set; }
        public int MiddleMonsterId { get; private set; }

        /// <summary>
        /// Each key is read through ReadInt with its own second argument as the fallback. For
        /// example, MiddleMonsterId is given 3.
        /// </summary>
        public void Load(JObject json)
        {
            BeforeReelInFlamesDelay = json.ReadInt("BeforeReelInFlamesDelay", 200);
            BeforeStartPopupDelay = json.ReadInt("BeforeStartPopupDelay", 2000);
            BoardAutoCloseDelay = json.ReadInt("BoardAutoCloseDelay", 4500);
            ProlongedSpinDelay = json.ReadInt("ProlongedSpinDelay", 3000);
            DragonComingDelay = json.ReadInt("DragonComingDelay", 2500);
            DragonFlyDelay = json.ReadInt("DragonFlyDelay", 2300);
            MageDelay = json.ReadInt("MageDelay", 2000);
            MiddleMonsterId = json.ReadInt("MiddleMonsterId", 3);
        }
    }
}
