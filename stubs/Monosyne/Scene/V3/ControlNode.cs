// Stand-in for the engine's Monosyne.Scene.V3.ControlNode: the container node that scenes are built of; it has a
// state machine run on the game's frame pulse and named actions.
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Fsm;

namespace Monosyne.Scene.V3
{
    public class ControlNode : ContainerNode
    {
        public ControlNode(Game game) : base(game)
        {
            StateMachine = new BaseState {FramePulse = game?.FramePulse};
        }

        public ControlNode(Game game, int capacity) : this(game)
        {
        }

        public BaseState StateMachine { get; }

        public Dictionary<string, Monosyne.Actions.AbstractAction> Actions { get; } = new Dictionary<string, Monosyne.Actions.AbstractAction>();

        /// <summary>An event that passed the filters goes to the node's state machine.</summary>
        protected override void OnEvent(Monosyne.Events.Event e)
        {
            StateMachine.SendEvent(e);
        }
    }
}
