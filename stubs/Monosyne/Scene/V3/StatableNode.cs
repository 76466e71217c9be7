// Stand-in for the engine's Monosyne.Scene.V3.StatableNode: a node run by its states (a control node with its state
// machine). The game only names the type.
namespace Monosyne.Scene.V3
{
    public class StatableNode : ControlNode
    {
        public StatableNode(Game game) : base(game)
        {
        }
    }
}
