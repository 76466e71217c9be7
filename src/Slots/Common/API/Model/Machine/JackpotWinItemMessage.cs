using Slots.Common.API.Model.Machine.Jackpot;

namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// One value of the "JACKPOT_WIN" feature: the jackpot the spin won and the multiplier it was won
    /// with.
    /// </summary>
    public class JackpotWinItemMessage
    {
        public JackpotItemMessage WinMessage { get; set; }

        public MultiplierItem MultiplierWinMessage { get; set; }
    }
}
