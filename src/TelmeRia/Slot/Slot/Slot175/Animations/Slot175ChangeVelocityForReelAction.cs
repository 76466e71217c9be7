using Monosyne;
using TelmeRia.Core;
using TelmeRia.Slot.Actions.Stop;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    /// <summary>
    /// Gives the stopping reel the velocity Slot175's single reel stop passes (its slowed-down speed),
    /// reached over duration milliseconds.
    /// </summary>
    internal class Slot175ChangeVelocityForReelAction : ChangeVelocityFromReelAction
    {
        public Slot175ChangeVelocityForReelAction(IReelEngine engine, int reelId, Vector2D velocity, int duration)
            : base(engine, reelId, velocity, duration)
        {
        }
    }
}
