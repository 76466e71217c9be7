/*
 * Fixed node and state names for the respin counter panel.
 */
using TelmeRia.Slot.Slot.Slot137.Respins;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsPanel
{
    public class Slot268ReSpinCounterNameConvention : ISlot137RespinCounterNameConvention
    {
        public string PanelName => "respin_panel";
        public string CounterTextName => "respin_txt";
        public string PanelShowState => "show";
        public string PanelHideState => "hide";
        public string PanelRecoveryState => "recycle";
        /// <summary>
        /// This is getter-only with no initializer, so it is always null; the same holds for
        /// PanelUpdateSoundName.
        /// </summary>
        public string PanelCompletedState { get; }
        /// <summary>
        /// Updating the counter uses the same recycle state as recovery.
        /// </summary>
        public string PanelUpdateState => PanelRecoveryState;
        public string PanelUpdateSoundName { get; }
    }
}
