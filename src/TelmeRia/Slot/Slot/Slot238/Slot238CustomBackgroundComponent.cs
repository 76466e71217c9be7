/*
 * Background component that builds its free-spin state event by joining the free-spin background
 * name and the current response's free spin mode id.
 */
using TelmeRia.Slot.Components;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238CustomBackgroundComponent : CustomBackgroundComponent
    {
        public Slot238CustomBackgroundComponent(string backgroundId, string regularBackground, string freeSpinBackground) : 
            base(backgroundId, regularBackground, freeSpinBackground, "respin")
        {
        }

        protected override void ShowFreeSpinBackground()
        {
            // For example, a free-spin background "fs" with mode id 2 posts the event "fs2".
            var freeSpinsAnimator = CurrentResponse.freeSpinModeId.ToString();
            _background.PostStateMachineEvent(_freeSpinBackground + freeSpinsAnimator);
        }
    }
}
