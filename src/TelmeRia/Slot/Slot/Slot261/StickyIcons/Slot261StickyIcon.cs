/*
 * Scene control for a sticky icon that the movable icons system can place. After base
 * initialization it looks up the "transition" and "transition_out" states and raises TransitedIn
 * or TransitedOut when each state's enter action finishes. It subscribes itself to TransitedIn, so
 * the icon moves to "idle" on its own after the transition in. The To methods only post state
 * machine events, and InitializeComponents must have run before any of them is called.
 */
using System;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot261.StickyIcons
{
    [SlotResource("slot/stickyicon/scene.object")]
    [NotUniquePerMoment(20)]
    public class Slot261StickyIcon : UiControl, IMovableIcon
    {
        public event Action TransitedIn;
        public event Action TransitedOut;
        
        private ControlNode _controlNode;

        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }
        
        public Slot261StickyIcon(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _controlNode = (ControlNode) _sceneObject;
            var transition = _controlNode.StateMachine.FindStateById("transition");
            var transitionOut = _controlNode.StateMachine.FindStateById("transition_out");

            transition.EnterAction.Done += () =>
            {
                TransitedIn?.Invoke();
            };
            
            transitionOut.EnterAction.Done += () =>
            {
                TransitedOut?.Invoke();
            };
            TransitedIn += ToIdle;
        }
        
        public void ToTransition()
        {
            _controlNode.PostStateMachineEvent("transition");
        }
        
        public void ToIdle()
        {
            _controlNode.PostStateMachineEvent("idle");
        }
        
        public void ToTransitionOut()
        {
            _controlNode.PostStateMachineEvent("transition_out");
        }
    }
}
