/*
 * Flies a node in a straight line from one node's position to another's over a set number of
 * milliseconds. Begin snaps the moving node to the start node, then captures the start and end
 * positions. Each interpolated value from the base action is written back through ValueChange. The
 * target position is read only once, at Begin.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    internal class BonusFlyAction : InterpolateIntervalAction<Monosyne.Vector2D>
    {
        private readonly AbstractNode _source;
        private readonly AbstractNode _from;
        private readonly AbstractNode _to;

        public BonusFlyAction(AbstractNode source, AbstractNode from, AbstractNode to, int duration)
        {
            _source = source;
            _from = from;
            _to = to;
            DurationInMilliseconds = duration;
            InterpolateFunction = (a, b, c) => Monosyne.Vector2D.LinearInterpolation(a, b, c);
            ValueChange += OnValueChanged;
        }

        private void OnValueChanged(Monosyne.Vector2D position)
        {
            _source.TransformModel.Position = position;
        }

        /// <summary>
        /// Snapping before StartValue is read makes the start equal _from. EndValue is read here
        /// and not in the constructor, so it matches where _to is when the action starts.
        /// </summary>
        public override void Begin()
        {
            _source.TransformModel.Position = _from.TransformModel.Position;
            StartValue = _source.TransformModel.Position;
            EndValue = _to.TransformModel.Position;
            base.Begin();
        }
    }
}
