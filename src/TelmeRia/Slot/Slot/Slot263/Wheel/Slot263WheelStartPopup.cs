/*
 * Start popup for the wheel feature: Init sets the displayed spin count, then posts "freespins" to
 * the scene state machine for mode 0 and "wilds" for any other mode.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelStartPopup : StartFreeSpinsPopup
    {
        public Slot263WheelStartPopup(ContainerNode node) : base(node)
        {
        }

        public void Init(int count, int mode)
        {
            SetFreeSpinsCount(count);
            var state = mode == 0 ? "freespins" : "wilds";
            _sceneObject.PostStateMachineEventAsync(state, _cancelationToken);
        }
    }
}
