/*
 * Picks the multiplier source on every call: while the IsSuperFreeSpins condition holds it reads
 * from the super free spins provider, otherwise from the regular one.
 */
using TelmeRia.Core.Conditions;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278ConditionalFreeSpinsWildMultiplierDataProvider : ISlot278WildMultiplierDataProvider
    {
        private readonly ISlot278WildMultiplierDataProvider _regularFreeSpinsDataProvider;
        private readonly ISlot278WildMultiplierDataProvider _superFreeSpinsDataProvider;
        private readonly ICondition _isSuperFreeSpins;

        public Slot278ConditionalFreeSpinsWildMultiplierDataProvider(
            ISlot278WildMultiplierDataProvider regularFreeSpinsDataProvider,
            ISlot278WildMultiplierDataProvider superFreeSpinsDataProvider,
            IConditionProvider conditionProvider)
        {
            _regularFreeSpinsDataProvider = regularFreeSpinsDataProvider;
            _superFreeSpinsDataProvider = superFreeSpinsDataProvider;
            // The condition is looked up once here but evaluated on each GetMultiplier call, so
            // the provider chosen follows the condition's state at that moment.
            _isSuperFreeSpins = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
        }

        public int GetMultiplier(int reelId)
        {
            if (_isSuperFreeSpins.IsSatisfied() == false)
            {
                return _regularFreeSpinsDataProvider.GetMultiplier(reelId);
            }

            return _superFreeSpinsDataProvider.GetMultiplier(reelId);
        }
    }
}
