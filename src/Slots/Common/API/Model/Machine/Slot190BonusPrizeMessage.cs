/*
 * A bonus prize message that carries an id and a jackpotId alongside the BonusPrizeType that
 * IBonusPrizeMessage requires.
 */
namespace Slots.Common.API.Model.Machine
{
    public class Slot190BonusPrizeMessage : IBonusPrizeMessage
    {
        public int id { get; set; }
        public int jackpotId { get; set; }
        public BonusPrizeType type { get; set; }
    }
}
