/*
 * One prize entry in a minigame 196 response. A single flat class implements every prize interface
 * the shared bonus code reads, so the same type carries coin, multiplier, jackpot, extra-pick and
 * bonus-link data, with the type field holding the BonusPrizeType.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196
{
    public class MiniGame196BonusPrizeMessage : IAdditionalPicksPrize
                                              , IBonusPrizeMessage
                                              , IBonusPrize
                                              , ICoinsMultiplierPrize
                                              , ICoinsPrize
                                              , IEmptyJackpotPrize
                                              , IJackpotPrize
                                              , IMultiplierIncreasePrize
    {
        public int id { get; set; }

        public BonusPrizeType type { get; set; }

        public double coinsPrize { get; set; }

        public double value { get; set; }

        public int jackpotId { get; set; }

        public int bonusId { get; set; }

        public int picks { get; set; }

        public int picksNumber { get; set; }

        public int amount { get; set; }
    }
}
