/*
 * Requests the start-game response through the market request helper, stores its
 * "ADDITIONAL_ITEMS" feature value as GemsCount and returns the response's book feature.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotMarket;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot270.Book
{
    public class Slot270BookDataProvider
    {
        private readonly ISlotMarketRequestHelper _marketRequestHelper;
        
        public int GemsCount { get; private set; }

        public Slot270BookDataProvider(ISlotMarketRequestHelper marketRequestHelper)
        {
            _marketRequestHelper = marketRequestHelper;
        }

        public async Task<BookItem> GetBookDataAsync()
        {
            var response = await _marketRequestHelper.GetStartGameResponseAsync();
            // A null response gives GemsCount 0 and a null return, and an empty feature list also
            // gives 0 through FirstOrDefault.
            GemsCount = response?.SpinResponse.GetFeatureValues<int>("ADDITIONAL_ITEMS").FirstOrDefault() ?? 0;
            return response?.SpinResponse.GetBookFeature();
        }
    }
}
