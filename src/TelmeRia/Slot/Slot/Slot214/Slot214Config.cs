/*
 * Reads six integer timing values for this game from a JSON object; the third argument of each
 * JsonUtils.ReadInt call is the default used for that key.
 */
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.Slot.Slot214
{
    public class Slot214Config : ICustomGameConfig
    {
        public int AfterPopupDelay { get; private set; }
        public int MoveToCollideDuration { get; private set; }
        public int FlyAnimationDuration { get; private set; }
        public int ProgressAnimationDuration { get; private set; }
        public int AdditionalAnimationsDelay { get; private set; }
        public int BeforeIconReplaceDelay { get; private set; }
        
        /// <summary>
        /// The properties can only be set here, so each reads as zero until Load has run.
        /// </summary>
        public void Load(JObject json)
        {
            AfterPopupDelay = JsonUtils.ReadInt(json, "afterPopupDelay", 100);
            MoveToCollideDuration = JsonUtils.ReadInt(json, "moveToCollideDuration", 500);
            FlyAnimationDuration = JsonUtils.ReadInt(json, "flyAnimationDuration", 1000);
            ProgressAnimationDuration = JsonUtils.ReadInt(json, "progressAnimationDuration", 1000);
            AdditionalAnimationsDelay = JsonUtils.ReadInt(json, "additionalAnimationsDelay", 1000);
            BeforeIconReplaceDelay = JsonUtils.ReadInt(json, "beforeIconReplaceDelay", 2875);
        }
    }
}
