using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// Ends once the engine reports that the reel has stopped; it listens from its construction on,
    /// so a reel that lands before the action begins still ends it.
    /// </summary>
    public class WaitForReelStop : WaitAction
    {
        public WaitForReelStop(IReelEngine engine, int reelId)
        {
            Action<int> onReelStoped = null;
            onReelStoped = reel =>
            {
                if (reel == reelId)
                {
                    Skip = true;
                    engine.ReelStoped -= onReelStoped;
                }
            };
            engine.ReelStoped += onReelStoped;
        }
    }
}
