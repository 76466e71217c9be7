/*
 * Holds only the coin reward of a chest option.
 */
namespace Slots.Common.API.Model.Collectibles
{
    public class ChestOption
    {
        public long CoinsReward { get; set; }
    }
}
