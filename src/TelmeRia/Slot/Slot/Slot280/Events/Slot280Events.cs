namespace TelmeRia.Slot.Slot.Slot280.Events
{
    /// <summary>
    /// Slot280's messages: GameModeChanged is sent once the select-game popup has switched the
    /// base game to another mode (Slot280SelectGameController).
    /// </summary>
    public class Slot280Events
    {
        public class GameModeChanged
        {
        }
    }
}
