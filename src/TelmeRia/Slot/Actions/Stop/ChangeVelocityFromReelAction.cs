using Monosyne;
using Monosyne.Actions;
using TelmeRia.Core;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// Gives the reel a new velocity, reached over duration milliseconds (0: at once), and ends at once.
    /// </summary>
    public class ChangeVelocityFromReelAction : FuncIntervalAction
    {
        public ChangeVelocityFromReelAction(IReelEngine engine, int reelId, Vector2D velocity, int duration)
            : base(() => engine.ChangeVelocity(reelId, velocity, duration))
        {
        }
    }
}
