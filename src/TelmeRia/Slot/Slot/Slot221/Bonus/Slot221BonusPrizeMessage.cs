using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot221.Bonus
{
    /// <summary>
    /// A wheel sector's prize as the server sends it: its id, its kind, for a jackpot the jackpot's
    /// id and for a game multiplier the multiplier (shown as "{multiplier}x").
    /// </summary>
    public class Slot221BonusPrizeMessage : IBonusPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public int jackpotId { get; set; }
        public int multiplier { get; set; }
    }
}
