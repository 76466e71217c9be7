/*
 * Switches the slot scene between regular and free-spin presentation by posting named events to
 * the state machine of the scene's SceneSwitcher node.
 */
using System;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot270
{
    public class Slot270SwitcherController : ISlotSwitcherController
    {
        private readonly Lazy<AbstractNode> _switcherObject;

        public Slot270SwitcherController(ISlotSceneProvider sceneProvider)
        {
            // The node is looked up on the first switch, so the scene only has to exist by then;
            // after that the result is cached.
            _switcherObject = new Lazy<AbstractNode>(() => sceneProvider.SlotScene.FindById<AbstractNode>("SceneSwitcher"));
        }

        public void SwitchToRegular()
        {
            _switcherObject.Value.PostStateMachineEvent("RegularSpin");
        }

        public void SwitchToFreeSpins()
        {
            _switcherObject.Value.PostStateMachineEvent("FreeSpin");
        }

        public void SwitchToReSpins()
        {
            // Not supported
        }
    }
}
