namespace TelmeRia.Shared.Slot.Common.Events
{
    /// <summary>
    /// Asks which bet the player picks for the Xmas3 shared jackpot at the current total bet
    /// TotalBet: the listener sets SelectedBet and calls Release.
    /// </summary>
    public class Xmas3EligibilityEvent : AwaitEvent
    {
        public long TotalBet { get; }

        public long SelectedBet { get; set; }

        public Xmas3EligibilityEvent(long totalBet)
        {
            TotalBet = totalBet;
        }
    }
}
