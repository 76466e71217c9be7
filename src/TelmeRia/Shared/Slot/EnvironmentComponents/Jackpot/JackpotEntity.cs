using Monosyne.Entities;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot
{
    /// <summary>
    /// A jackpot icon's entity on the reels and the index of the reel engine that shows it, for
    /// playing the jackpot animation on it.
    /// </summary>
    public class JackpotEntity
    {
        public int EngineIndex { get; set; }

        public Entity Entity { get; set; }
    }
}
