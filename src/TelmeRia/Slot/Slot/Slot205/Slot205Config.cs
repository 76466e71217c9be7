/*
 * Holds the game's timing and probability settings, read from a JSON object, with each literal
 * serving as that key's default. Other components read them after Load; for example, the nudging
 * component waits DelayBeforeStartNudging and then NudgingDuration for each nudge.
 */
using TelmeRia.Shared.Slot.Config;
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.Config.NRE;

namespace TelmeRia.Slot.Slot.Slot205
{
    public class Slot205Config : ICustomGameConfig
    {
        public int BugShakeProbability { get; private set; }
        public int DelayBeforeStartNudging { get; private set; }
        public int DelayBeforeShowPopup { get; private set; }
        public int DelayAfterShowPopup { get; private set; }
        public int DelayBeforeShortAnim { get; private set; }
        public int DelayBeforeLongAnim { get; private set; }
        public int SingleMoveDuration { get; private set; }
        public int BugFallDuration { get; private set; }
        public int NudgingDuration { get; private set; }
        public Slot205FeaturePanelConfig SlotFeaturePanelConfig { get; private set; }

        /// <summary>
        /// The properties are set only here. Before Load the numbers are zero and
        /// SlotFeaturePanelConfig is null.
        /// </summary>
        public void Load(JObject json)
        {
            BugShakeProbability = JsonUtils.ReadInt(json, "bugShakeProbability", 15);
            // The nudging component passes this value and NudgingDuration straight to
            // GameTimer.Wait.
            DelayBeforeStartNudging = JsonUtils.ReadInt(json, "delayBeforeStartNudging", 1500);
            DelayBeforeShowPopup = JsonUtils.ReadInt(json, "delayBeforeShowPopup", 2000);
            DelayAfterShowPopup = JsonUtils.ReadInt(json, "delayAfterShowPopup", 4700);
            DelayBeforeShortAnim = JsonUtils.ReadInt(json, "delayBeforeShortAnim", 200);
            DelayBeforeLongAnim = JsonUtils.ReadInt(json, "delayBeforeLongAnim", 850);
            SingleMoveDuration = JsonUtils.ReadInt(json, "singleMoveDuration", 500);
            BugFallDuration = JsonUtils.ReadInt(json, "bugFallDuration", 1000);
            NudgingDuration = JsonUtils.ReadInt(json, "nudgingDuration", 1333);
            // The factory supplies a panel config carrying its own initializer defaults.
            SlotFeaturePanelConfig = JsonUtils.ReadObject(json, "slotFeaturePanel", () => new Slot205FeaturePanelConfig());
        }
    }
}
