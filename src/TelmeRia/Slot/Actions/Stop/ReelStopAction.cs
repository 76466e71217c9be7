using System.Collections.Generic;
using Monosyne.Actions;
using TelmeRia.Core;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// Tells the engine to stop the reel on the given icons and ends at once; the reel lands on
    /// its own afterwards (see WaitForReelStop).
    /// </summary>
    public class ReelStopAction : FuncIntervalAction
    {
        public ReelStopAction(IReelEngine engine, int reelId, IEnumerable<int> iconsOnReel)
            : base(() => engine.Stop(reelId, iconsOnReel))
        {
        }
    }
}
