/*
 * Computes a paytable-based jackpot value whose bet source is chosen on each call. It uses the bet
 * feature value normally and the average bet while the shared condition is satisfied.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot278.Jackpot
{
    public class Slot278JackpotItemDataProvider : PaytableJackpotDataProvider
    {
        private readonly IAverageBetDataProvider _averageBetDataProvider;
        private readonly ICondition _useAverageBetCondition;

        public Slot278JackpotItemDataProvider(
            IJackpotItem jackpotItem,
            IEventAggregator eventAggregator,
            PayTableItem payTableItem,
            GameFeatureManager betManager,
            IAverageBetDataProvider averageBetDataProvider,
            ICondition useAverageBetCondition)
            : base(jackpotItem, eventAggregator, payTableItem, betManager)
        {
            _averageBetDataProvider = averageBetDataProvider;
            _useAverageBetCondition = useAverageBetCondition;
        }

        protected override double GetBet()
        {
            // Evaluated on every GetBet call, so a change in the condition takes effect the next
            // time the bet is requested.
            if (_useAverageBetCondition.IsSatisfied() == false)
            {
                return BetManager.FeatureValue;
            }

            return _averageBetDataProvider.GetAverageBet();
        }

        protected override bool CanUpdate()
        {
            // Always true, so this class never blocks an update.
            return true;
        }
    }
}
