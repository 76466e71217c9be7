// Stand-in for the engine's touch panel: raises each touch fed in as an event.
using System;

namespace Monosyne.Input
{
    public class TouchPanel : ITouchPanel
    {
        public event Action<Touch> Down;

        public event Action<Touch, Touch> Move;

        public event Action<Touch, Touch> Up;

        public void DoDown(Touch touch) => Down?.Invoke(touch);

        public void DoMove(Touch down, Touch current) => Move?.Invoke(down, current);

        public void DoUp(Touch down, Touch current) => Up?.Invoke(down, current);
    }
}
