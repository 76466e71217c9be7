namespace TelmeRia.Slot.Events.BonusEndEvents
{
    /// <summary>
    /// The bonus game (the wheel of fortune) ended on the jackpot; its listeners play the jackpot's win.
    /// </summary>
    public class BonusJackpotWin
    {
    }
}
