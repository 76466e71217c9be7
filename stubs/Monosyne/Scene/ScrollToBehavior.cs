// Stand-in for the engine's Monosyne.Scene.ScrollToBehavior: how a scroll area goes to an offset asked by code;
// it reports each offset on the way through PositionChanged and the arrival through ScrollFinished.
using System;

namespace Monosyne.Scene
{
    public abstract class ScrollToBehavior
    {
        public event Action<Vector2D> PositionChanged;

        public event Action ScrollFinished;

        /// <summary>Scrolls from the current offset to the asked one.</summary>
        public abstract void Begin(Vector2D position, Vector2D offset);

        public abstract void Cancel();

        protected void OnChangePosition(Vector2D offset) => PositionChanged?.Invoke(offset);

        protected void OnScrollFinished() => ScrollFinished?.Invoke();
    }
}
