namespace TelmeRia.Slot.Events.BonusEndEvents
{
    /// <summary>
    /// A jackpot was won (from the jackpot panel, a wheel or a mini game); its listeners show the jackpot's
    /// win.
    /// </summary>
    public class CommonJackpotWin
    {
    }
}
