using Monosyne;
using Monosyne.Components;

namespace Slots.Common.Utils.AnimatePropertyActions
{
    /// <summary>
    /// Scales an object from one scale to another, in a straight line unless another interpolate function is
    /// given; e.g. from (1, 1) to (0, 1) squeezes it to nothing across.
    /// </summary>
    public class ScaleAction : AnimatePropertyAction<Vector2D>
    {
        public ScaleAction(GameComponent target, float durationInMilliseconds, Vector2D from, Vector2D to)
            : base(target, durationInMilliseconds, from, to)
        {
            InterpolateFunction = Vector2D.LinearInterpolationDelegate;
        }

        protected override void SetProperty(Vector2D value)
        {
            Target.Scale = value;
        }
    }
}
