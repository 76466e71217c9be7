using System.Linq;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Shared.Slot.Components.Jackpot.DataProviders
{
    /// <summary>
    /// Jackpot priced by the paytable: it pays the first prize of its paytable entry times the bet, with
    /// no prize pool. A paytable does not change from spin to spin, so responses do not update it unless
    /// a subclass allows; a bet change prices it again at the bet GetBet gives.
    /// </summary>
    public class PaytableJackpotDataProvider : JackpotItemDataProviderBase
    {
        protected readonly PayTableItem PayTableItem;
        protected readonly GameFeatureManager BetManager;

        public PaytableJackpotDataProvider(IJackpotItem item, IEventAggregator eventAggregator, PayTableItem payTableItem,
            GameFeatureManager betManager)
            : base(item, eventAggregator)
        {
            PayTableItem = payTableItem;
            BetManager = betManager;
        }

        public override void Initialize()
        {
            UpdateItem();
        }

        public override void Handle(BetChanged message)
        {
            JackpotItem.Recalculate(GetBet());
        }

        /// <summary>
        /// The bet the prize multiplies: the total bet.
        /// </summary>
        protected virtual double GetBet()
        {
            return BetManager.TotalFeatureValue;
        }

        protected override bool CanUpdate()
        {
            return false;
        }

        protected override void UpdateItem()
        {
            JackpotItem.Recalculate(PayTableItem.Prizes.FirstOrDefault(), 0, GetBet());
        }
    }
}
