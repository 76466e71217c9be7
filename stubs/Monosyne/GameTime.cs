// Stand-in for the engine's Monosyne.GameTime: the time of one frame of the frame loop.
using System;

namespace Monosyne
{
    public class GameTime
    {
        public static readonly GameTime Zero = new GameTime(TimeSpan.Zero, TimeSpan.Zero);

        public GameTime(TimeSpan totalTime, TimeSpan elapsedTime)
        {
            TotalTime = totalTime;
            ElapsedTime = elapsedTime;
        }

        public TimeSpan TotalTime { get; }

        public TimeSpan ElapsedTime { get; }
    }
}
