using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Jackpot
{
    /// <summary>
    /// The value of the "JACKPOT_FEATURE": the machine's jackpots and the multipliers a jackpot prize
    /// may be won with.
    /// </summary>
    public class JackpotFeatureMessage
    {
        public IList<JackpotItemMessage> Jackpots { get; set; } = new List<JackpotItemMessage>();
        public IList<MultiplierItem> Multipliers { get; set; } = new List<MultiplierItem>();
    }
}
