/*
 * Scene control for the walking wild icon, used by the movable icons system through its Node and
 * CurrentPosition. After base initialization it keeps the scene object as a control node. Anim,
 * Anticipation and Default each post the matching state machine event to that node, so
 * initialization must have run before they are called.
 */
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons
{
    [SlotResource("slot/icon/walking_wild/scene.object")]
    [NotUniquePerMoment(20)]
    public class Slot261WildIconUiControl : UiControl, IMovableIcon
    { 
        private ControlNode _node;
        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }

        public Slot261WildIconUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _node = (ControlNode) _sceneObject;
        }
        
        public void Anim()
        {
            _node.PostStateMachineEvent("anim");
        }
        
        public void Anticipation()
        {
            _node.PostStateMachineEvent("anticipation");
        }

        public void Default()
        {
            _node.PostStateMachineEvent("default");
        }
    }
}
