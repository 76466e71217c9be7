// Stand-in for the engine's Monosyne.Ext.MoveToPositionAction: moves a node from where it is when the action begins
// to a position in its parent's space over the duration.
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public class MoveToPositionAction : InterpolateIntervalAction<Vector2D>
    {
        private readonly AbstractNode _node;

        public MoveToPositionAction(AbstractNode node, Vector2D position, float durationInMilliseconds)
        {
            _node = node;
            EndValue = position;
            DurationInMilliseconds = durationInMilliseconds;
            InterpolateFunction = Vector2D.LinearInterpolation;
            ValueChange += value => _node.TransformModel.Position = value;
        }

        public override void Begin()
        {
            StartValue = _node.TransformModel.Position;
            base.Begin();
        }
    }
}
