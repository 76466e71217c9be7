using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot163.Base;
using TelmeRia.Slot.SlotMarket;
using XLog;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// Slot 163's market requests and what its book says: the gems held (the first "ADDITIONAL_ITEMS" value),
    /// whether they buy a card still closed on the page in play, and each chest's biggest prize on that page. A
    /// start game asked again is handed on as StartGameReceived, and as BookPageChanged when its page in play is
    /// another.
    /// </summary>
    public class Slot163RequestHelperComponent : BaseSlotMarketRequestHelperComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot163RequestHelperComponent));

        private BookPage _page;

        public Slot163RequestHelperComponent() : base(Log)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _page = LastStartGame.SpinResponse.GetBookFeatureCurrentPage();
        }

        public static int GetGemsCount(SpinResult spinResult)
        {
            return SpinResponseProvider.ToInternalSpinResponse(spinResult).GetAdditionalItemsFeature();
        }

        /// <summary>
        /// A card's id is its index in the page's prices; a card in selectedCardIndexes is open already.
        /// </summary>
        public override bool IsEnoughGemsToBuyCard(int gemsCount)
        {
            var page = LastStartGame.SpinResponse.GetBookFeatureCurrentPage();
            return page.cardPrices
                .Where((price, card) => !page.selectedCardIndexes.Contains(card))
                .Any(price => price <= gemsCount);
        }

        /// <summary>
        /// Reads the prize from the page the response has in play, which later calls without a response read.
        /// </summary>
        public int GetMaxChestPrize(SpinResponse response, int chestIndex)
        {
            _page = response.GetBookFeatureCurrentPage();
            return GetMaxChestPrize(chestIndex);
        }

        public int GetMaxChestPrize(int chestIndex)
        {
            return _page.maxBonusPrizes[chestIndex];
        }

        protected override void OnStartGameReceived(StartGameResponse startGame)
        {
            var page = startGame.SpinResponse.GetBookFeatureCurrentPage();
            var isPageChanged = page.pageId != _page?.pageId;
            _page = page;
            MachineEnvironment.EventAggregator.SendMessage(new StartGameReceived(startGame));
            if (isPageChanged)
            {
                MachineEnvironment.EventAggregator.SendMessage(new BookPageChanged(page));
            }
        }
    }
}
