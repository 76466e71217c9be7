/*
 * Interpolates a component's position toward another component that may itself be moving. Begin
 * records the current Position as the start value. Every Update recomputes the end by converting
 * the destination's world position into the coordinate space of the source's parent. Each
 * interpolated value is written back to the source's Position through the ValueChange handler.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class MoveToObject : InterpolateIntervalAction<Vector2D>
    {
        private readonly GameComponent _source;
        private readonly GameComponent _dest;

        public MoveToObject(GameComponent source, GameComponent dest)
        {
            _source = source;
            _dest = dest;

            this.ValueChange += (Vector2D value) =>
            {
                _source.GetTransformModel().Position = value;
            };
        }

        public override void Begin()
        {
            this.StartValue = _source.GetTransformModel().Position;
            base.Begin();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // The source is expected to have a parent here, because its transform is used on the
            // next line.
            GameComponent parent = _source.GetParent() ;

            // Recomputed on each tick so the motion follows a destination that moves during the
            // action.
            this.EndValue = parent.GetTransformModel().InvertTransformVector(_dest.GetTransformModel().WorldTransform.Position);

            return base.Update(elapsedtime, lastupdatetime);
        }
    }
}
