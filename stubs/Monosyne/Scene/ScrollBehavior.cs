// Stand-in for the engine's Monosyne.Scene.ScrollBehavior: how a scroll area's content follows a drag. The area
// hands it the content's position (the negated scroll offset) with each touch; it reports the new scroll offset
// through PositionChanged and the end of a scroll through ScrollFinished.
using System;

namespace Monosyne.Scene
{
    public abstract class ScrollBehavior
    {
        public event Action<Vector2D> PositionChanged;

        public event Action ScrollFinished;

        public abstract void Down(Vector2D position);

        public abstract void Move(Vector2D position, float dx, float dy, float dt);

        public abstract void Up(Vector2D position, float dx, float dy, float dt);

        /// <summary>Stops a scroll that is still going.</summary>
        public abstract void Cancel();

        /// <summary>The size of the area shown and of its content.</summary>
        public abstract void SetParams(in Size scrollSize, in Size contentSize);

        protected void OnChangePosition(Vector2D offset) => PositionChanged?.Invoke(offset);

        protected void OnScrollFinished() => ScrollFinished?.Invoke();
    }
}
