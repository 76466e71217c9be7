// Stand-in for the engine's Monosyne.Ext.MoveToObjectV3: moves a node over its duration to where another node is,
// following the target if it moves; the target's place is taken in the moved node's parent's space each frame.
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace Monosyne.Ext
{
    public class MoveToObjectV3 : InterpolateIntervalAction<Vector2D>
    {
        private readonly AbstractNode _source;
        private readonly AbstractNode _target;

        public MoveToObjectV3(AbstractNode source, AbstractNode target)
        {
            _source = source;
            _target = target;
            InterpolateFunction = Vector2D.LinearInterpolation;
            ValueChange += position => _source.TransformModel.Position = position;
        }

        public override void Begin()
        {
            StartValue = _source.TransformModel.Position;
            EndValue = TargetPosition();
            base.Begin();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            EndValue = TargetPosition();
            return base.Update(elapsedTime, lastUpdateTime);
        }

        private Vector2D TargetPosition()
        {
            var world = _target.CalculateTransformModel().Position;
            return _source.Parent == null ? world : _source.Parent.CalculateTransformModel().InvertTransformVector(world);
        }
    }
}
