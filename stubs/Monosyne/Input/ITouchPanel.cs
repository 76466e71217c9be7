// Stand-in for the engine's Monosyne.Input.ITouchPanel: the screen's touches; the platform (or a gesture
// simulator) feeds them in with DoDown/DoMove/DoUp and the panel raises its events.
using System;

namespace Monosyne.Input
{
    public interface ITouchPanel
    {
        event Action<Touch> Down;

        event Action<Touch, Touch> Move;

        event Action<Touch, Touch> Up;

        void DoDown(Touch touch);

        /// <summary>Moves the touch that went down as <paramref name="down"/> to <paramref name="current"/>.</summary>
        void DoMove(Touch down, Touch current);

        void DoUp(Touch down, Touch current);
    }
}
