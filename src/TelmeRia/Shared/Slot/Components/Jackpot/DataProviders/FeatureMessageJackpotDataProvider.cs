using Slots.Common;
using Slots.Common.API.Model.Machine.Jackpot;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Shared.Slot.Components.Jackpot.DataProviders
{
    /// <summary>
    /// Jackpot priced by the jackpot feature of the start of the game: it pays the message's value times
    /// the total bet, with no prize pool. Responses do not update it; a bet change prices it again.
    /// </summary>
    public class FeatureMessageJackpotDataProvider : JackpotItemDataProviderBase
    {
        private readonly GameFeatureManager _betManager;
        private readonly JackpotItemMessage _message;

        public FeatureMessageJackpotDataProvider(IJackpotItem item, IEventAggregator eventAggregator, GameFeatureManager betManager,
            JackpotItemMessage message)
            : base(item, eventAggregator)
        {
            _betManager = betManager;
            _message = message;
        }

        public override void Initialize()
        {
            UpdateItem();
        }

        protected override bool CanUpdate()
        {
            return false;
        }

        protected override void UpdateItem()
        {
            JackpotItem.Recalculate(_message.Value, 0, _betManager.TotalFeatureValue);
        }
    }
}
