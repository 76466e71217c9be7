/*
 * Interpolates a component's position from wherever it is when Begin runs to a fixed vector given
 * at construction; each interpolated value is written to the component's Position through
 * ValueChange.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class MoveToPosition : InterpolateIntervalAction<Vector2D>
    {
        GameComponent source;
        Vector2D dest;

        public MoveToPosition(GameComponent source, Vector2D dest)
        {
            this.source = source;
            this.dest = dest;

            this.ValueChange += (Vector2D value) =>
            {
                this.source.GetTransformModel().Position = value;
            };
        }

        public override void Begin()
        {
            this.StartValue = this.source.GetTransformModel().Position;
            base.Begin();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {

            // The target is fixed, so each tick sets the same end value before the base class
            // interpolates.
            this.EndValue = dest;

            return base.Update(elapsedtime, lastupdatetime);
        }
    }
}
