using Monosyne;
using Monosyne.Scene.V3;

namespace Slots.Common.Utils.AnimatePropertyActions
{
    /// <summary>
    /// Moves a V3 node from where it is when the action begins to the given position in its parent's space.
    /// </summary>
    public class MoveToPositionActionV3 : MoveToPositionAction
    {
        public MoveToPositionActionV3(AbstractNode node, Vector2D position, float durationInMilliseconds)
            : base(node, position, durationInMilliseconds)
        {
        }
    }
}
