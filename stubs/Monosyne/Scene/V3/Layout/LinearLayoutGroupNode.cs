// Stand-in for the engine's Monosyne.Scene.V3.Layout.LinearLayoutGroupNode: a control that lays out its children in a line.
using Monosyne.Layouts;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class LinearLayoutGroupNode : AbstractLayoutGroupNode
    {
        public LinearLayoutGroupNode(Game game) : base(game, null)
        {
        }

        public LinearLayoutGroup LinearLayoutGroup => (LinearLayoutGroup) AbstractLayoutGroup;
    }
}
