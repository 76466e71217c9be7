using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.SlotMarket
{
    /// <summary>
    /// The server requests of a machine's in-slot market (a book or farm of items bought with the
    /// slot's gems): the machine's current state, and collecting (buying) an item.
    /// </summary>
    public interface ISlotMarketRequestHelper
    {
        /// <summary>
        /// Whether the gems buy at least one of the items on sale.
        /// </summary>
        bool IsEnoughGemsToBuyCard(int gemsCount);

        /// <summary>
        /// Asks for the machine's state again; null when the request fails.
        /// </summary>
        Task<StartGameResponse> GetStartGameResponseAsync();

        Task<TResponse> CollectItemAsync<TResponse>(int choice, CancellationToken token) where TResponse : CollectResponse;

        Task<TResponse> CollectItemOnPageAsync<TResponse>(int choice, int pageId, CancellationToken token)
            where TResponse : CollectResponse;
    }
}
