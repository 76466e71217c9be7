namespace TelmeRia.Slot.Slot.Slot269.Config
{
    /// <summary>
    /// The jackpots of slot 269: the wait before a won jackpot is shown and the wait before its
    /// popup opens, in milliseconds.
    /// </summary>
    public class Slot269JackpotConfig
    {
        public int JackpotWinDelay { get; set; }

        public int BeforeJackpotPopupDelay { get; set; }
    }
}
