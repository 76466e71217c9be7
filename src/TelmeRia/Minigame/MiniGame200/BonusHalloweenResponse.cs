/*
 * Data shape for one Halloween bonus prize: the id and type that IBonusPrizeMessage uses, plus a
 * multiplier, a coin prize and a pick count.
 */
namespace TelmeRia.Minigame.MiniGame200
{
    using Slots.Common.API.Model.Machine;

    public class BonusHalloweenResponse : IBonusPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }

        public int Multiplier { get; set; }

        public double CoinsPrize { get; set; }

        public int PicksNumber { get; set; }
    }
}
