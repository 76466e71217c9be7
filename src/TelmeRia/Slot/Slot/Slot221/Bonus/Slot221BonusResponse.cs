using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot221.Bonus
{
    /// <summary>
    /// The server's reply to a slot 221 wheel spin: the bonus step with its sector prizes, the
    /// free spins count, the id of the bonus level played (slot 249 picks the wheel's skin and sector
    /// set by it), and whether a next bonus level follows (with its id).
    /// </summary>
    public class Slot221BonusResponse : BonusLevelResponse<Slot221BonusPrizeMessage>
    {
        public int FreeSpinsCount { get; set; }
        public int BonusUniqeId { get; set; }
        public bool NextBonus { get; set; }
        public int NextBonusId { get; set; }
    }
}
