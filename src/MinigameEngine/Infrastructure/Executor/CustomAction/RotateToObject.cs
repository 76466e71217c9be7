/*
 * Interpolates a component's Skew vector toward an angle that points from the component at another
 * component. The angle is computed once in Begin from the two Position values and is used for both
 * skew axes.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class RotateToObject : InterpolateIntervalAction<Vector2D>
    {
        private readonly GameComponent _source;
        private readonly GameComponent _destination;

        public RotateToObject(GameComponent source, GameComponent destination)
        {
            _source = source;
            _destination = destination;

            ValueChange += obj => { _source.GetTransformModel().Skew = obj; };
        }

        public override void Begin()
        {
            StartValue = _source.GetTransformModel().Skew;

            // x is the destination's X minus the source's X, and y is the source's Y minus the
            // destination's Y. For example, a source at (0,100) and a destination at (100,0) give
            // x=100, y=100, atan(1) = 45 degrees.
            float x = -(_source.GetTransformModel().Position.X - _destination.GetTransformModel().Position.X);
            float y = _source.GetTransformModel().Position.Y - _destination.GetTransformModel().Position.Y;

            // The angle is in degrees and truncated to an int; Atan keeps it within -90 to 90.
            var angle = (int)(System.Math.Atan(x / y) * 180 / System.Math.PI);
            EndValue = new Vector2D(angle, angle);

            base.Begin();

        }
    }
}
