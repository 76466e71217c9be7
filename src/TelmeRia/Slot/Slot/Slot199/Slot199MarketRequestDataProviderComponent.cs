/*
 * Slot-specific market helper that passes its own logger to the base helper. Its gem check accepts
 * every count, including zero, and it takes no action when the start game response arrives.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelNetAPI.Requests;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.SlotMarket;
using Monosyne.Exceptions;
using XLog;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199MarketRequestDataProviderComponent : BaseSlotMarketRequestHelperComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot199MarketRequestDataProviderComponent));

        public Slot199MarketRequestDataProviderComponent() : base(Log)
        {
        }

        public override bool IsEnoughGemsToBuyCard(int gemsCount)
        {
            return true;
        }

        protected override void OnStartGameReceived(StartGameResponse startGame)
        {
        }
    }
}
