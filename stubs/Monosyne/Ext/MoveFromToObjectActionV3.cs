// Stand-in for the engine's Monosyne.Ext.MoveFromToObjectActionV3: moves a node from where one node is to where
// another is over the duration, both places taken in the moved node's parent's space when the action begins.
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public class MoveFromToObjectActionV3 : InterpolateIntervalAction<Vector2D>
    {
        private readonly AbstractNode _node;
        private readonly AbstractNode _from;
        private readonly AbstractNode _to;

        public MoveFromToObjectActionV3(AbstractNode node, AbstractNode from, AbstractNode to)
        {
            _node = node;
            _from = from;
            _to = to;
            InterpolateFunction = Vector2D.LinearInterpolation;
            ValueChange += value => _node.TransformModel.Position = value;
        }

        public override void Begin()
        {
            StartValue = PlaceOf(_from);
            EndValue = PlaceOf(_to);
            base.Begin();
        }

        private Vector2D PlaceOf(AbstractNode other)
        {
            var world = other.CalculateTransformModel().Position;
            return _node.Parent == null ? world : _node.Parent.CalculateTransformModel().InvertTransformVector(world);
        }
    }
}
