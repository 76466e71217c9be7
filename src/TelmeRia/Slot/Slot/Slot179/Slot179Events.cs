using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot179
{
    /// <summary>
    /// Event messages of game 179. Each one is set once in its constructor.
    /// </summary>
    internal class Slot179Events
    {
        /// <summary>
        /// An icon began its landing animation; the progressive component starts the action
        /// prepared for that icon.
        /// </summary>
        public class LandingStarted
        {
            public IconIndex Icon { get; }

            public LandingStarted(IconIndex icon)
            {
                Icon = icon;
            }
        }
    }
}
