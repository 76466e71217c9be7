// Stand-in for the engine's Monosyne.Ext.MoveToPositionActionV3: the V3 scene's MoveToPositionAction.
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public class MoveToPositionActionV3 : MoveToPositionAction
    {
        public MoveToPositionActionV3(AbstractNode node, Vector2D position, float durationInMilliseconds)
            : base(node, position, durationInMilliseconds)
        {
        }
    }
}
