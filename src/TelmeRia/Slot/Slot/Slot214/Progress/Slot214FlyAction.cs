/*
 * Moves a source node in a straight line from one node's position to another's over a given number
 * of milliseconds. The endpoints are read in Begin rather than in the constructor, so they are
 * where the from and to nodes stand when the action starts. Each interpolated value is written
 * back to the source through the ValueChange handler.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214FlyAction : InterpolateIntervalAction<Vector2D>
    {
        private readonly AbstractNode _source;
        private readonly AbstractNode _from;
        private readonly AbstractNode _to;

        public Slot214FlyAction(AbstractNode source, AbstractNode from, AbstractNode to, int duration)
        {
            _source = source;
            _from = from;
            _to = to;
            DurationInMilliseconds = duration;
            InterpolateFunction = Vector2D.LinearInterpolation;
            ValueChange += OnValueChanged;
        }

        private void OnValueChanged(Vector2D position)
        {
            _source.TransformModel.Position = position;
        }

        public override void Begin()
        {
            // Snapping the source to the from node first makes the first frame start there even if
            // the source was elsewhere.
            _source.TransformModel.Position = _from.TransformModel.Position;
            StartValue = _source.TransformModel.Position;
            EndValue = _to.TransformModel.Position;
            base.Begin();
        }
    }
}
