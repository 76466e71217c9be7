using Monosyne;
using Monosyne.Components;

namespace Slots.Common.Utils.AnimatePropertyActions
{
    /// <summary>
    /// Moves an object from wherever it is when the action begins to the given position, in a straight line
    /// unless another interpolate function is given.
    /// </summary>
    public class MoveToPositionAction : AnimatePropertyAction<Vector2D>
    {
        public MoveToPositionAction(GameComponent target, Vector2D position, float durationInMilliseconds)
            : base(target, durationInMilliseconds, Vector2D.Zero, position)
        {
            InterpolateFunction = Vector2D.LinearInterpolationDelegate;
        }

        public override void Begin()
        {
            StartValue = Target.Position;
            base.Begin();
        }

        protected override void SetProperty(Vector2D value)
        {
            Target.Position = value;
        }
    }
}
