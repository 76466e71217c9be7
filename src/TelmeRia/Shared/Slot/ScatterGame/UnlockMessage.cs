using Monosyne.Components;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Sent on the machine's event aggregator when a scatter popup has its result and waits for the player.
    /// </summary>
    public class UnlockMessage
    {
        public GameComponent Popup { get; set; }
    }
}
