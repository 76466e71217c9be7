namespace TelmeRia.Slot.Events.Jackpot
{
    /// <summary>
    /// New jackpot prizes and the bets that are eligible for them.
    /// </summary>
    public class JackpotUpdateEvent
    {
        public double[] Prizes { get; }
        public int[] EligibilityBets { get; }

        public JackpotUpdateEvent(double[] prizes, int[] eligibilityBets)
        {
            Prizes = prizes;
            EligibilityBets = eligibilityBets;
        }
    }
}
