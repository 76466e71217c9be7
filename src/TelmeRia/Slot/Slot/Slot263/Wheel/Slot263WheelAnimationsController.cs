/*
 * Wraps five wheel scene nodes and turns each public method into a state-machine event on one of
 * them. The whirl node takes rotate, transition and hide; the splash takes the change effect; two
 * nodes handle shadows; and the indicator takes win and animation states. Each node is found by id
 * on its first use, so the slot scene must be available when any method first touches it. The two
 * Async methods return the posting task so callers can await the transition or indicator
 * animation; the other methods return nothing to wait on.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelAnimationsController : ISlot263WheelAnimationsController
    {
        private readonly Lazy<ControlNode> _whirl;
        private readonly Lazy<ControlNode> _splash;
        private readonly Lazy<ControlNode> _indicator;
        private readonly Lazy<ControlNode> _innerShadow;
        private readonly Lazy<ControlNode> _outerShadow;

        /// <summary>
        /// Field names and scene ids differ: _whirl is "wheel_anim", and the inner and outer
        /// shadows are "shadow_wheel_0" and "shadow_wheel_1".
        /// </summary>
        public Slot263WheelAnimationsController(ISlotSceneProvider slotSceneProvider)
        {
            _splash = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("splash"));
            _whirl = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("wheel_anim"));
            _indicator = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("indicator"));
            _innerShadow = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("shadow_wheel_0"));
            _outerShadow = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("shadow_wheel_1"));
        }

        public void ShowRotateAnim()
        {
            _whirl.Value.PostStateMachineEvent("show");
        }

        public Task ShowTransitionAnimAsync()
        {
            return _whirl.Value.PostStateMachineEventAsync("transition");
        }

        public void HideAnim()
        {
            _whirl.Value.PostStateMachineEvent("hide");
        }

        public void ShowChangeAnim()
        {
            _splash.Value.PostStateMachineEvent("show");
        }

        public void ShowInnerShadow()
        {
            _innerShadow.Value.PostStateMachineEvent("show");
        }

        public void ShowOuterShadow()
        {
            _outerShadow.Value.PostStateMachineEvent("show");
        }

        /// <summary>
        /// Sends "default" to both shadow nodes, so it undoes either ShowInnerShadow or
        /// ShowOuterShadow without knowing which ran.
        /// </summary>
        public void HideShadows()
        {
            _innerShadow.Value.PostStateMachineEvent("default");
            _outerShadow.Value.PostStateMachineEvent("default");
        }

        /// <summary>
        /// The mode is placed in the event name, e.g. 2 posts "win_2"; nothing here checks that the
        /// indicator has such a state.
        /// </summary>
        public void ShowWin(int mode)
        {
            _indicator.Value.PostStateMachineEvent($"win_{mode}");
        }

        public Task ShowAnimAsync()
        {
            return _indicator.Value.PostStateMachineEventAsync("anim");
        }

        /// <summary>
        /// Resets only the indicator; the whirl, splash and shadow nodes keep their current state.
        /// </summary>
        public void StopAnimations()
        {
            _indicator.Value.PostStateMachineEvent("default");
        }
    }
}
