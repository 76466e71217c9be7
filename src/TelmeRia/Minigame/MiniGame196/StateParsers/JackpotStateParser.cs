/*
 * Handles Jackpot prizes, with the jackpot id as value and its tier name as state.
 */
using System;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class JackpotStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.Jackpot;
        
        public override double GetValue(IBonusPrizeMessage prize)
        {
            // Because the value is the id, the inherited GetString shows the id, not an amount.
            return ((IJackpotPrize)prize).jackpotId;
        }

        public override string GetState(IBonusPrizeMessage prize)
        {
            return GetJackpotState(((IJackpotPrize)prize).jackpotId);
        }

        /// <summary>
        /// Ids 0 to 3 map to mini, minor, major and grand; any other id, such as 7 or -1, falls
        /// back to "mini".
        /// </summary>
        public static string GetJackpotState(int jackpotId)
        {
            switch (jackpotId)
            {
                case 0:
                    return "mini";
                case 1:
                    return "minor";
                case 2:
                    return "major";
                case 3:
                    return "grand";
                default:
                    return "mini";
            }
        }
    }
}
