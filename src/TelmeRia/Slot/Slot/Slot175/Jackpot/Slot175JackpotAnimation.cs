/*
 * Wraps the scene object loaded from the slot frame win-animation resource and drives it by
 * posting "show" or "hide" events to its state machine.
 */
using Monosyne.Ext;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot175.Jackpot
{
    [SlotResource("slot/slot_frame_win_anim_cont.object")]
    public class Slot175JackpotAnimation : UiControl
    {
        public Slot175JackpotAnimation(Monosyne.Scene.V3.AbstractNode rootNode) : base(rootNode)
        {
        }

        public void Show()
        {
            _sceneObject.PostStateMachineEvent("show");
        }
        
        public void Hide()
        {
            _sceneObject.PostStateMachineEvent("hide");
        }
    }
}
