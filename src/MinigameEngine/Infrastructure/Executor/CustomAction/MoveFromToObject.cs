/*
 * Moves a component toward another component the same way as its base class, but first snaps it to
 * a third component's Position when Begin runs, so the base class records that position as the
 * start. Position is copied directly, with no conversion between the two components' parents.
 */
using Monosyne.Components;
using Monosyne.Ext;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class MoveFromToObject : MoveToObject
    {
        private readonly GameComponent _from;
        private readonly GameComponent _source;

        public MoveFromToObject(GameComponent source, GameComponent from, GameComponent to) : base(source, to)
        {
            _from = from;
            _source = source;
        }

        public override void Begin()
        {
            _source.GetTransformModel().Position = _from.GetTransformModel().Position;
            base.Begin();
        }
    }
}
