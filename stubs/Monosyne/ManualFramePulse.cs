// Stand-in for the engine's Monosyne.ManualFramePulse: a frame pulse that no frame loop raises, so an action run on
// it stands still (the parts use it for an activator that has nothing to run yet).
using System;

namespace Monosyne
{
    public class ManualFramePulse : IFramePulse
    {
        public event Action<float> FramePulsate;
    }
}
