namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The player is to be asked to rate the game, after the spin's big win.
    /// </summary>
    public class RateUs
    {
    }
}
