/*
 * Sends server requests for the Slot185 farm. It keeps the farm card prices from the latest
 * start-game response and patches them after each collect, so the affordability check follows
 * price changes from the server.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Market
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.SlotMarket;

    using Newtonsoft.Json;

    using Slots.Common.API.Model.Machine;

    using XLog;
    using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;
    using TelmeRia.Shared;

    public class Slot185RequestHelperComponent : BaseSlotMarketRequestHelperComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot185RequestHelperComponent));

        private List<int> _pricesList;

        public Slot185RequestHelperComponent() : base(Log)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _pricesList = GetCurrentPrices(MachineEnvironment.ResponseWrapper.REStartGameResponse);
        }

        /// <summary>
        /// A price of 0 marks a bought card and is ignored; the gems must reach the cheapest
        /// remaining price. Prices [0, 30, 20] with 25 gems give true, and an empty or all-zero
        /// list gives false.
        /// </summary>
        public override bool IsEnoughGemsToBuyCard(int gemsCount)
        {
            if (_pricesList.Any(p => p > 0))
            {
                return gemsCount >=
                    _pricesList.Where(x => x != 0).Min();
            }
            return false;
        }

        /// <summary>
        /// Returns the cached list itself, so later updates show through it.
        /// </summary>
        public IReadOnlyList<int> GetCurrentPrices()
        {
            return _pricesList;
        }

        protected override void OnStartGameReceived(StartGameResponse startGame)
        {
            _pricesList = GetCurrentPrices(startGame);
        }

        private List<int> GetCurrentPrices(StartGameResponse startGame)
        {
            var book = startGame.SpinResponse.GetBookFeature();
            // Only the first book page, the farm, is cached.
            return book.pages.First().cardPrices;
        }

        public async Task<FarmCollectResponse> CollectItemOnPageAsync(int choice, int pageId, CancellationToken token)
        {
            var farmCollectResponse = await CollectItemOnPageAsync<FarmCollectResponse>(choice, pageId, token);
            var cardMessage = farmCollectResponse?.CardMessage;
            // The returned card's new price overwrites its slot by CardId; an empty cache or a
            // missing card message leaves the cache unchanged.
            if (_pricesList.Any() && cardMessage != null)
            {
                _pricesList[cardMessage.CardId] = cardMessage.CardPrice;
            }
            return farmCollectResponse;
        }
    }
}
