using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Common.Denomination
{
    /// <summary>
    /// One icon of a denomination panel: its icon and effect animations, the sound it plays when it
    /// lights, and the activator that runs its current animation.
    /// </summary>
    public class DenominationItem : BaseDenominationItem
    {
        public AnimElement Icon { get; set; }

        public AnimElement Effect { get; set; }

        public ISoundPlayerWrapper Sound { get; set; }

        public ActionActivator ActionActivator { get; set; }
    }
}
