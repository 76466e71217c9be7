using Slots.Common.API.Model.Machine.Jackpot;

namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// One value of the "JACKPOT_WIN" feature: the jackpot the spin won, the multiplier it was won
    /// with and what triggered it.
    /// </summary>
    public class JackpotWinItemMessage
    {
        public JackpotItemMessage WinMessage { get; set; }

        public MultiplierItem MultiplierWinMessage { get; set; }

        public JackpotTriggerMessage TriggerMessage { get; set; }
    }
}
