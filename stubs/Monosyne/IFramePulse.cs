// Stand-in for the engine's Monosyne.IFramePulse: raised once a frame with the frame's elapsed milliseconds.
using System;

namespace Monosyne
{
    public interface IFramePulse
    {
        event Action<float> FramePulsate;
    }
}
