/*
 * Wraps a loaded scene object as a sound control whose Play and Stop post state machine events to
 * that node; it must be initialized before either method is called.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    [SlotResource("slot/freeSpins/multiplier_sound.object")]
    public class Slot278WildMultiplierSoundControl : UiControl
    {
        private ControlNode _soundNode;
        
        public Slot278WildMultiplierSoundControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The cast throws InvalidCastException if the scene object is not a ControlNode.
            _soundNode = (ControlNode) _sceneObject;
        }

        public void Play()
        {
            _soundNode.PostStateMachineEvent("sound");
        }

        public void Stop()
        {
            _soundNode.PostStateMachineEvent("stop_sound");
        }
    }
}
