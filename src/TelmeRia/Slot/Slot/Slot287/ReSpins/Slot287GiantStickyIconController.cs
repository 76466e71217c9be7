/*
 * Plays a win animation on the "respin" control inside the sticky icons holder. The holder is
 * looked up lazily on first use, and the event is posted only when the holder has children;
 * isBlack picks "win_3", otherwise "win_2".
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287GiantStickyIconController {
        private readonly Lazy<ContainerNode> _holder;
        public Slot287GiantStickyIconController(ISlotSceneProvider scene) {
            _holder = new Lazy<ContainerNode>(() => scene.SlotScene.FindById<ContainerNode>("sticky_icons_holder"));
        }
        
        public void ShowAnim(bool isBlack) {
            if (!_holder.Value.Children.IsNullOrEmpty()) {
                var anim = isBlack ? "win_3" : "win_2";
                _holder.Value.FindById<ControlNode>("respin").PostStateMachineEvent(anim);
            }
        }
    }
}
