/*
 * Handles EmptyBonus prizes: value stays 0 and the state is "bonus".
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public class EmptyBonusStateParser : AbstractStateParser<IBonusPrizeMessage>
    {
        public override BonusPrizeType Type => BonusPrizeType.EmptyBonus;
        public override string GetState(IBonusPrizeMessage prize)
        {
            return "bonus";
        }
    }
}
